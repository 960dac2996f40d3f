/*
 * The model of a fixed project image in a document template: an undo-aware image reference plus a
 * width and a height, all saved with the model. It reports its image as a usage and raises an
 * error for an SVG image. ComputeHeight measures the preview height and caches it for GetHeight.
 * The image cache is first looked up only when a resolved image has to be measured.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    /// <summary>
    /// A fixed image from the project in a document template. The preview height is the
    /// image's, or the placeholder icon's while no image is chosen.
    /// </summary>
    [ModelClass("DocumentTemplates", "StaticImageViewer", SdkName = "DocumentTemplates$StaticImageViewer")]
    [UIName("Static image")]
    public sealed class StaticImageViewer : Widget, ICanSelectImage, IHasUsages
    {
        /// <summary>
        /// A new widget starts with both width and height at 0.
        /// </summary>
        public const int DEFAULT_WIDTH = 0;
        public const int DEFAULT_HEIGHT = 0;

        /// <summary>
        /// The cache is resolved on first use rather than when the widget is built, and the same
        /// instance is kept afterwards.
        /// </summary>
        readonly Lazy<ILegacyMxImageCache> imageProvider = new Lazy<ILegacyMxImageCache>(() => DIContainer.ServiceLocator.ObsoleteResolve<ILegacyMxImageCache>());
        readonly UndoAware<ImageIdentifier> _imageId;
        readonly UndoAware<int> _width;
        readonly UndoAware<int> _height;
        /// <summary>
        /// Cached result of ComputeHeight, returned by GetHeight; 0 until the first measure.
        /// </summary>
        private int widgetHeight = 0;

        public StaticImageViewer(IWidgetContainer container) : base(container)
        {
            // A new widget has no image reference.
            _imageId = new UndoAware<ImageIdentifier>(this, null, false);
            _width = new UndoAware<int>(this, DEFAULT_WIDTH, false);
            _height = new UndoAware<int>(this, DEFAULT_HEIGHT, false);
        }

        [ModelProperty("Image", RetentionType.All, SdkName = "image", Optional = true)]
        public ImageIdentifier ImageId
        {
            get { return _imageId.Value; }
            set { _imageId.Value = value; }
        }

        [ModelProperty("Width", RetentionType.All, SdkName = "width")]
        public int Width
        {
            get { return _width.Value; }
            set { _width.Value = value; }
        }

        [ModelProperty("Height", RetentionType.All, SdkName = "height")]
        public int Height
        {
            get { return _height.Value; }
            set { _height.Value = value; }
        }

        /// <summary>
        /// The widget itself is given as the context for choosing an image.
        /// </summary>
        public IDocumentObject Context
        {
            get { return this; }
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the image reference with this widget as its user.
            addUsage(this, ImageId, "");
        }

        internal override void Check(IProblems problems)
        {
            // The base checks run first, so their problems come before the SVG error.
            base.Check(problems);

            // A resolved SVG image is rejected, as for the dynamic image viewer's default image.
            if (ImageId != null && IdentifierUtil.Resolve(ImageId, this) is MxImage image && image.ImageFormat == MxImageFormat.Svg)
                problems.AddError(ProblemDescriptions.CE6007__SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES).At(this);
        }

        internal override int ComputeHeight(Graphics graphics, int width)
        {
            // Starts from the placeholder icon's height, which is kept when no image is set or the
            // reference does not resolve. The width argument and the Width and Height properties
            // play no part in the result.
            widgetHeight = Zenranix.Modeler.Theming.Icons.Image.Height;
            if (ImageId != null && IdentifierUtil.Resolve(ImageId, this) is MxImage image)
                widgetHeight = imageProvider.Value.GetLegacyImage(image).Height;
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            // Gives the value from the last ComputeHeight, or 0 before any measure.
            return widgetHeight;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            // An image holds no widgets, so nothing can be dropped into it.
            return Enumerable.Empty<IDropZone>();
        }

        protected override string GetNamePrefix()
        {
            return "staticImage";
        }

        public override string GetHelpPageName()
        {
            return "static-image-document-template";
        }
    }
}
