using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    /// <summary>
    /// Builds the tree of diff nodes: a root for the new document, its current children, and base
    /// children that no longer exist in it.
    /// </summary>
    [Service]
    // ReSharper disable once ClassNeverInstantiated.Global
    public class DiffingNodesRetriever : IDiffingNodesRetriever
    {
        [NotNull]
        private readonly IIconManager iconManager;

        [NotNull]
        private readonly IDocumentComparerFactory documentComparerFactory;

        [NotNull]
        private readonly IObjectDescriptorFactory objectDescriptorFactory;

        [NotNull]
        private readonly ISelectableChildrenRetriever selectableChildrenRetriever;

        public DiffingNodesRetriever(
            [NotNull] IIconManager iconManager,
            [NotNull] IDocumentComparerFactory documentComparerFactory,
            [NotNull] IObjectDescriptorFactory objectDescriptorFactory,
            [NotNull] ISelectableChildrenRetriever selectableChildrenRetriever)
        {
            this.iconManager = iconManager;
            this.documentComparerFactory = documentComparerFactory;
            this.objectDescriptorFactory = objectDescriptorFactory;
            this.selectableChildrenRetriever = selectableChildrenRetriever;
        }

        [NotNull]
        public IEnumerable<Node<IObjectDescriptor>> GetDocumentNodes([NotNull] ISupportsTreeDiff diffable)
        {
            var documentComparer = this.documentComparerFactory.Create(diffable);
            var document = documentComparer.GetNewDocument();
            // ToDictionary throws if two base objects share an ID.
            var baseObjects = documentComparer.GetBaseDocument()
                .GetAllStorageObjects<IDocumentObject>().ToDictionary(o => o.ID);

            var node = this.GetNode(document, documentComparer);
            // Only the root is always expanded; deeper nodes are expanded by
            // RecursivelyExpandNodes.
            node.InitiallyExpanded = true;
            node.AddRange(this.GetObjectNodes(document, baseObjects, documentComparer));

            return new[] {node};
        }

        [NotNull]
        private IEnumerable<Node<IObjectDescriptor>> GetObjectNodes(
            [NotNull] IStorageObject mineObject,
            [NotNull] IDictionary<Guid, IDocumentObject> baseObjects,
            [NotNull] IDocumentComparer documentComparer
        )
        {
            var mineObjectChildren = this.selectableChildrenRetriever.CollectImmediateSelectableChildren(mineObject);
            var resultNodes = new List<Node<IObjectDescriptor>>();

            // Add the nodes for objects that exist in the current document.
            foreach (var storageObject in mineObjectChildren)
            {
                var childNode = this.GetNode(storageObject, documentComparer);
                childNode.AddRange(this.GetObjectNodes(storageObject, baseObjects, documentComparer));

                resultNodes.Add(childNode);
            }

            var deletedObjectChildren = new List<IStorageObject>();
            // Deleted children can only be found when this object also exists in the base
            // document.
            if (baseObjects.TryGetValue(mineObject.ID, out var correspondingBaseObject))
            {
                // This algorithm does not produce a perfect result.
                // Objects that are added in the current document to an object that does not have any immediate documents
                // require a status item on the corresponding that says so, otherwise the algorithm does not work.

                var correspondingBaseObjectChildren =
                    this.selectableChildrenRetriever.CollectImmediateSelectableChildren(correspondingBaseObject);

                // Base children are treated as removed when their status item reads Added, which
                // is taken to mean missing from the current document.
                deletedObjectChildren.AddRange(correspondingBaseObjectChildren.Where(o =>
                    documentComparer.GetObjectStatusItems(o.ID).Any(d => d.NewStatus == DocumentStatusKind.Added)));
            }

            // Add the nodes for objects that exist in the base document, but were removed in the current document.
            foreach (var storageObject in deletedObjectChildren)
            {
                var childNode = this.GetNode(storageObject, documentComparer);
                // A deleted subtree is built from the base objects, because its children no longer
                // exist in the current document.
                childNode.AddRange(this.GetDeletedObjectNodes(storageObject, documentComparer));

                resultNodes.Add(childNode);
            }

            // Expansion runs after both current and deleted children are in place, so deleted
            // branches also count.
            foreach(var n in resultNodes)
            {
                RecursivelyExpandNodes(n);
            }

            return resultNodes;
        }

        /// <summary>
        /// Marks a node as expanded when any child is changed or already expanded, so that changes
        /// are visible when the tree opens.
        /// </summary>
        private void RecursivelyExpandNodes(Node<IObjectDescriptor> node)
        {
            // Descriptors of ChangedObjectDescriptor type are at the bottom of the tree.
            // If a ChangedObjectDescriptor node is found, we know what to expand.
            if (node.Object is ChangedObjectDescriptor)
            {
                node.InitiallyExpanded = true;
                return;
            }

            // Loop through the children of this node.
            foreach (var child in node.GetChildNodes().Cast<Node<IObjectDescriptor>>())
            {
                // A child that has been walked down and then marked expanded does not expand this
                // node, because the check happens before the recursive call.
                if (!(child.Object is UnchangedObjectDescriptor) || child.InitiallyExpanded)
                {
                    // If one of the children is not an UnchangedObjectDescriptor, or is already marked for expanding,
                    // this node should also be expanded.
                    node.InitiallyExpanded = true;
                }
                else
                {
                    // Otherwise we keep walking down the tree.
                    this.RecursivelyExpandNodes(child);
                }
            }
        }

        [NotNull]
        private IEnumerable<Node<IObjectDescriptor>> GetDeletedObjectNodes([NotNull] IStorageObject deletedObject,
            [NotNull] IDocumentComparer documentComparer)
        {
            var objectChildren =
                this.selectableChildrenRetriever.CollectImmediateSelectableChildren(deletedObject);
            var childNodes = new List<Node<IObjectDescriptor>>();
            foreach (var storageObject in objectChildren)
            {
                var childStatuses = documentComparer.GetObjectStatusItems(storageObject.ID);

                // We only want to create a node for the child if no deleted status is set on it.
                if (!childStatuses.Any(d => d.NewStatus == DocumentStatusKind.Deleted))
                {
                    // Add a node for each child that does not get recursively added from the current document.
                    var childNode = this.GetNode(storageObject, documentComparer);
                    // Recursion follows the base hierarchy and stops at children with no
                    // selectable children.
                    childNode.AddRange(this.GetDeletedObjectNodes(storageObject, documentComparer));
                    childNodes.Add(childNode);
                }
            }

            return childNodes;
        }

        [NotNull]
        private Node<IObjectDescriptor> GetNode([NotNull] IStorageObject storageObject, [NotNull] IDocumentComparer documentComparer)
        {
            // The cast below depends on this; any other storage object fails here.
            Validate.Precondition(storageObject is IDocumentObject, "Only document objects are expected at this time.");
            var documentObject = (IDocumentObject)storageObject;

            var diffingStatus = GetDiffingStatus(documentObject, documentComparer);

            // Objects with no status item get the normal revision overlay and
            // DocumentStatusKind.None.
            Image overlayStatusImage = diffingStatus?.NewStatusEtoIcon ?? EtoIcons.RevNormalSmall;
            Image nodeImage = this.iconManager.GetEtoIcon(documentObject) ?? EtoIcons.GenericObject;

            var documentObjectStatusKind = diffingStatus?.NewStatus ?? DocumentStatusKind.None;

            return new Node<IObjectDescriptor>(
                objectDescriptorFactory.Create(documentObject, documentObjectStatusKind),
                Description.TypeAndName(documentObject),
                null,
                expanded: false,
                expandable: true,
                contextMenu: null,
                expandSingle: false,
                icon: nodeImage,
                overlayIcon: overlayStatusImage
            );
        }

        [CanBeNull]
        private static IDocumentStatusItem GetDiffingStatus([NotNull] IStorageObject storageObject,
            [NotNull] IDocumentComparer documentComparer)
        {
            var itemStatuses = documentComparer.GetObjectStatusItems(storageObject.ID);
            // A Modified item takes precedence over other status items; otherwise the first item
            // is used, or null when there are none.
            return itemStatuses.FirstOrDefault(d => d.NewStatus == DocumentStatusKind.Modified) ??
                   itemStatuses.FirstOrDefault();
        }
    }
}
