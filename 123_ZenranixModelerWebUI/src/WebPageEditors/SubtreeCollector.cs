/*
 * Works out which storage units a form depends on and tells listeners when they change. The set
 * holds the project, its navigation, the form and its parent layouts, the image collections its
 * image widgets point to, and every folder above those collections and forms. The constructor
 * builds the set at once. After that, each commit on a document in the set rebuilds it. If the
 * rebuilt set is the same, UnitChanged fires. Otherwise the commit subscriptions move to the new
 * set's documents and UnitSubtreeChanged fires. Dispose removes the subscriptions and empties the
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    class SubtreeCollector : IDisposable
    {
        private readonly IFormBase root;
        public IList<IStorageUnit> UnitSubtree { get; private set; }
        
        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action UnitChanged = () => { };
        public event Action UnitSubtreeChanged = () => { };

        public SubtreeCollector(IFormBase root)
        {
            this.root = root;
            // This empty array must be set before the first OnUnitChange. That call compares
            // against it and unsubscribes from it.
            UnitSubtree = new IStorageUnit[0];

            OnUnitChange();
        }

        public void Dispose()
        {
            UnsubscribeAll();
            UnitSubtree = new IStorageUnit[0];
        }

        // The documents' undo managers raise AfterCommit with the commit's details, which a change of the subtree
        // does not need.
        private void OnUnitChange(Zenranix.Modeler.Undo.AfterCommitEventArgs _) => OnUnitChange();

        private void OnUnitChange()
        {
            var newUnitSubtree = ComputeUnitSubtree();
            // SequenceEqual is order-sensitive. ComputeUnitSubtree sorts by ID, so the same units
            // always give the same order.
            if (UnitSubtree.SequenceEqual(newUnitSubtree))
            {
                UnitChanged();    
            }
            else
            {
                // This must run before UnitSubtree is replaced, because UnsubscribeAll walks the
                // old set.
                UnsubscribeAll();
                newUnitSubtree.OfType<IDocument>().ForEach(document => document.UndoManager.AfterCommit += OnUnitChange);
                UnitSubtree = newUnitSubtree;
                UnitSubtreeChanged();
            }
        }

        private void UnsubscribeAll()
        {
            UnitSubtree.OfType<IDocument>().ForEach(document => document.UndoManager.AfterCommit -= OnUnitChange);
        }

        private IList<IStorageUnit> ComputeUnitSubtree()
        {
            // The parent layouts come first and the form itself last. A form without layouts gives
            // just itself.
            var rootWithLayouts = (root as IFormWithLayout)?.GetParentLayouts().Append(root).ToArray() ?? new[] { root };
            
            // Each image id's ParentId names its collection. Duplicates are removed before
            // resolving, so two widgets showing images from one collection add it once.
            var relatedImageCollections = rootWithLayouts
                .SelectMany(f => f.GetAllStorageObjects<IImageWidget>())
                .Select(imageWidget => GetImageId(imageWidget)?.ParentId)
                .NotNull()
                .Distinct()
                .Select(icid => IdentifierUtil.Resolve(icid, root))
                .ToArray();

            var project = root.GetProject();
            return new IStorageUnit[] { project, project.GetNavigation() }
                .Concat(rootWithLayouts)
                .Concat(relatedImageCollections)
                .Concat(GetFolders(relatedImageCollections, rootWithLayouts))
                .OrderBy(f => f.ID)
                .ToArray()
                .ReadOnly();
        }

        /// <summary>
        /// Only dynamic and static image viewers are known here. Any other image widget throws.
        /// </summary>
        private static ImageIdentifier GetImageId(IImageWidget imageWidget)
        {
            if (imageWidget is DynamicImageViewer)
            {
                return ((DynamicImageViewer) imageWidget).DefaultImageId;
            }
            
            if (imageWidget is StaticImageViewer)
            {
                return ((StaticImageViewer) imageWidget).ImageId;
            }
            
            throw new InvalidOperationException($"Unknown image widget: {imageWidget}");
        }

        private static IEnumerable<IFolder> GetFolders(params IEnumerable<IDocumentObject>[] objects)
        {
            return objects.SelectMany(o => o).SelectMany(GetFolders).Distinct();
        }

        /// <summary>
        /// Walks upward from the object's folder while each container is still a folder. The first
        /// container that is not a folder ends the walk without being returned.
        /// </summary>
        private static IEnumerable<IFolder> GetFolders(IDocumentObject page)
        {
            var folder = page.GetFolderBase();
            while (folder != null)
            {
                yield return folder;
                folder = folder.StorageContainer as IFolder;
            }
        }
        
        private MxImageCollection ResolveImageCollection(Identifier<MxImageCollection> icid)
        {
            return IdentifierUtil.Resolve(icid, root);
        }
    }
}
