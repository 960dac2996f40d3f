/*
 * Displays an image in the preview, decoded either from document text as UTF-8 or from base64 data
 * and then scaled for DPI. Its width comes from an explicit width, or from an explicit height
 * through the image's aspect ratio. CalculateSize fixes the box and then computes a centered crop
 * so the image fills the box without stretching. Paint draws that crop into the box.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers {
    internal class PreviewImageViewHelper : PreviewViewHelper {
        private readonly Image image;
        private Rectangle srcRect;
        private readonly int? preferredWidth;
        private readonly int? preferredHeight;

        internal PreviewImageViewHelper(ImagePreviewDefinition props) : base(props) {
            // Both optional sizes are DPI-scaled once here; null means there is no size hint.
            preferredWidth = props.Width != null ? DpiUtil.DpiAware(props.Width.Value) : null;
            preferredHeight = props.Height != null ? DpiUtil.DpiAware(props.Height.Value) : null;
            // The document is an SVG text, the data a base64 image; the parser reads either kind.
            var imageData = props.Document != null ? System.Text.Encoding.UTF8.GetBytes(props.Document) : Convert.FromBase64String(props.Data);
            image = DpiUtil.DpiAware(ServiceLocator.Resolve<ILegacyImageParser>().Parse(imageData, true));
        }

        public override int GetMinimumWidth(Graphics graphics) {
            var preferredWidth = GetPreferredWidth(graphics);
            // With no size hint, the minimum width is the image's own pixel width.
            if (preferredWidth == null)
                return image.Width;
            return preferredWidth.Value;
        }

        public override int? GetPreferredWidth(Graphics graphics) {
            if (preferredWidth != null) {
                return preferredWidth;
            }
            if (preferredHeight != null) {
                // Keeps the aspect ratio. Example: height 50 with a 200x100 image gives a width of
                // 100.
                return (int) Math.Ceiling(((float) preferredHeight.Value*image.Width/image.Height));
            }
            return null;
        }

        public override void CalculateSize(Graphics graphics, int maxWidth) {
            // With no hints the image fills maxWidth; any hint is capped at maxWidth.
            width = Math.Min(GetPreferredWidth(graphics) ?? maxWidth, maxWidth);
            // An explicit height is kept even when the width was capped, and the crop absorbs the
            // resulting mismatch. Example: width 150 with a 200x100 image gives a height of 75.
            this.height = preferredHeight ?? (int) Math.Ceiling((width*((float) image.Height)/image.Width));
            CalculateSrcRectangle();
        }

        private void CalculateSrcRectangle() {
            var rectAspect = ((float)width) / this.height;
            var imageAspect = ((float)image.Width) / image.Height;
            // Crops whichever axis is too long so both sides shrink equally. Example: a 100x100
            // box has aspect 1 and a 200x100 image has aspect 2, so xOffSet is ceil(0.5*200/2)=50
            // and the source becomes 50,0,100,100.
            var xOffSet = rectAspect < imageAspect ? (int)Math.Ceiling((1 - rectAspect / imageAspect) * image.Width / 2) : 0;
            var yOffSet = rectAspect > imageAspect ? (int)Math.Ceiling((1 - imageAspect / rectAspect) * image.Height / 2) : 0;
            srcRect = new Rectangle(xOffSet, yOffSet, image.Width - (xOffSet * 2), image.Height - (yOffSet * 2));
        }

        public override void Paint(Graphics g) {
            // The cropped source region is scaled into Rectangle, measured in source pixels.
            g.DrawImage(image, Rectangle, srcRect, GraphicsUnit.Pixel);
        }
    }
}
