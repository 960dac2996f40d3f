/*
 * Models an image collection document that owns an undo-aware list of MxImage objects. Images
 * returns a read-only view of the list and GetImageNames a fresh list of names. AddImage attaches
 * an image inside one undo step, and DeleteImage removes it from the list. Check runs the base
 * document checks, then reports duplicate names ignoring case, then runs each image's own check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    /// <summary>
    /// Representation of <c>Images$ImageCollection</c>.
    /// </summary>
    [ModelClass("Images", "ImageCollection", SdkName="Images$ImageCollection")]
    public sealed class MxImageCollection : NamedDocument, IImageCollection
    {
        private readonly UndoAwareList<MxImage> images;

        /// <summary>
        /// Rebuilt on every access from the current module and name through the document type, so
        /// it follows renames.
        /// </summary>
        public ImageCollectionIdentifier Identifier => 
            (ImageCollectionIdentifier) DocumentType.CreateIdentifier(GetModule(), Name);

        public IList<MxImage> Images => images.ReadOnly();

        public IList<string> GetImageNames()
        {
            return images.Select(image => image.Name).ToList();
        }

        public void AddImage(MxImage image)
        {
            // Setting the container and appending both happen inside the single undo action
            // labelled "add image".
            UndoManager.Do(this, (Internationalization.LocalizableString)"add image", () =>
            {
                image.Container = this;
                images.Add(image);
            });
        }

        public void DeleteImage(MxImage image)
        {
            images.Remove(image);
        }

        public override void Check(IProblems problems) {
            base.Check(problems);

            // Names are compared with InvariantCultureIgnoreCase, so images named "Logo" and
            // "logo" are reported as duplicates even though the strings differ.
            var imageNames = GetImageNames();
            var duplicateImages = imageNames
                .Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase);
            foreach (var duplicateImage in duplicateImages)
            {
                problems
                    .AddError(Common.ProblemDescriptions.CE0124__DUPLICATE_IMAGE_NAME(duplicateImage))
                    .At(this);
            }

            // Each image's own check reports an error such as an invalid name or an unknown
            // format.
            foreach (var image in Images)
            {
                image.Check(problems);
            }
        }

        /// <summary>
        /// Constructs a new <c>Images$ImageCollection</c>.
        /// </summary>
        public MxImageCollection(IFolder container, string name) : base(container, name)
        {
            // The list is created with this collection as its owner, so changes to it take part in
            // the document's undo support.
            images = new UndoAwareList<MxImage>(this);
        }

        /// <summary>
        /// Used implicitly, this constructor starts the collection with an empty name.
        /// </summary>
        [UsedImplicitly]
        private MxImageCollection(IFolder container) : this(container, string.Empty)
        {
        }

        /// <summary>
        /// List of all images within the collection.
        /// </summary>
        [ModelProperty("Images", RetentionType.StoredInMemory, SdkName="images", IsPublic = true, Mergeable = true)]
        private IList<MxImage> ImagesStorage => images;

        public override string GetHelpPageName() => "images";
    }
}
