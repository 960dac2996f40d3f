/*
 * Holds a named document's list of images and its export level, both kept in undo-aware storage
 * owned by the collection. New images join through an undo step that also sets their container,
 * while outside callers see only a read-only view of the list. Check reports case-insensitive
 * duplicate names, then lets each image check itself. The identifier and document-type classes
 * build identifiers from a module and a name. The form shows an image's name and pixel size in the
 * properties panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Images
{
    [ModelClass("Images", "ImageCollection", SdkName = "Images$ImageCollection")]
    public sealed class MxImageCollection : NamedDocument, IImageCollection, IHasExportLevel
    {
        /// <summary>
        /// Storage reads and writes the list through this property. IsPublic puts it in public-only
        /// SDK output, where SdkWriter writes only public properties.
        /// </summary>
        [ModelProperty("Images", RetentionType.Both, SdkName = "images", Mergeable = true, IsPublic = true)]
        private IList<MxImage> ImagesStorage => images;

        [Browsable(false)]
        public IList<MxImage> Images => images.ReadOnly();

        [Browsable(false)]
        public ImageCollectionIdentifier Identifier => (ImageCollectionIdentifier)DocumentType.CreateIdentifier(GetModule(), Name);

        private readonly UndoAwareList<MxImage> images;

        public IList<string> GetImageNames()
        {
            return images.Select(image => image.Name).ToList();
        }

        public void AddImage(MxImage image)
        {
            // Setting the container and adding to the list happen inside one undo action named
            // "add image".
            UndoManager.Do(this, "add image", () =>
            {
                image.Container = this;
                images.Add(image);
            });
        }

        public void DeleteImage(MxImage image)
        {
            images.Remove(image);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Names are compared with InvariantCultureIgnoreCase, so "Logo" and "logo" count as
            // duplicates.
            foreach (string duplicate in GetImageNames().Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase))
            {
                problems.AddError(ProblemDescriptions.CE0124__DUPLICATE_IMAGE_NAME(duplicate)).At(this);
            }

            // Each image then runs its own name and format checks into the same problem list.
            foreach (MxImage image in Images)
            {
                image.Check(problems);
            }
        }

        public MxImageCollection(IFolder container, string name)
            : base(container, name)
        {
            // Both undo-aware fields are owned by this collection, and the export level starts as
            // Hidden.
            images = new UndoAwareList<MxImage>(this);
            _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden);
        }

        private readonly UndoAware<ExportLevel> _exportLevel;

        /// <summary>
        /// Whether the collection is visible outside a protected module; hidden by default. Its
        /// images take theirs from here.
        /// </summary>
        [Browsable(false)]
        [ModelProperty("ExportLevel", RetentionType.Normal, SdkName = "exportLevel")]
        public ExportLevel ExportLevel
        {
            get => _exportLevel.Value;
            set => _exportLevel.Value = value;
        }

        [UsedImplicitly]
        private MxImageCollection(IFolder container) : this(container, "")
        {
        }

        public override string GetHelpPageName()
        {
            return "images";
        }
    }

    [UINameAttribute("Image collection")]
    public class ImageCollectionIdentifier : NamedDocumentIdentifier<ImageCollectionIdentifier, MxImageCollection>
    {
        public ImageCollectionIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
        {
        }
    }

    [Service]
    public class ImageCollectionType : NamedDocumentTypeNoView<MxImageCollection>
    {
        public override string Name => "Image collection";

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ImageCollectionIdentifier(module.Identifier, name);
        }
    }

    public class ImageForm : DocumentObjectForm<MxImage>
    {
        public ImageForm(MxImage image)
            : base(image)
        {
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var gbGeneral = grp.AddGroupBox("General");
            // Each control reads through a getter on Element. Width and height come from the
            // decoded Image, so showing them forces the image to be parsed, and they range from 1
            // to int.MaxValue in steps of 1.
            gbGeneral.AddTextBox("Name").Get(() => Element.Name);
            gbGeneral.AddNumericUpDown("Width", 1, int.MaxValue, 1).Get(() => Element.Image.Width);
            gbGeneral.AddNumericUpDown("Height", 1, int.MaxValue, 1).Get(() => Element.Image.Height);
        }
    }
}
