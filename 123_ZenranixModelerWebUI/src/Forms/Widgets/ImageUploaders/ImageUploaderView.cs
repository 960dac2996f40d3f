/*
 * Draws an image uploader on the canvas: a grey square standing for the image, and under it a file
 * name box with a browse button. The content height is the square plus the button height. That
 * height is computed from the same button config that painting uses.
 */
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders
{
    /// <summary>
    /// View of an image uploader: an image placeholder above a file name box with a browse button.
    /// </summary>
    public class ImageUploaderView : ConditionallyEditableWidgetView<ImageUploader>
    {
        /// <summary>
        /// Side of the placeholder square in pixels, without DPI scaling.
        /// </summary>
        private const int IMAGE_SIZE = 32;

        public ImageUploaderView(IFormsContainerView container, ImageUploader widget)
            : base(container, widget)
        {
        }

        private ButtonConfig GetButtonConfig()
        {
            return new ButtonConfig { Text = "Browse...", Editable = Element.EditableInherited };
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            return new Size(maxWidth, IMAGE_SIZE + FormsDraw.ComputeButtonSize(graphics, GetButtonConfig()).Height);
        }

        public override void Paint(Graphics graphics)
        {
            var area = InnerRectangle;
            var config = GetButtonConfig();
            var buttonSize = FormsDraw.ComputeButtonSize(graphics, config);
            // Capped at the area width so a narrow widget still fits the button.
            var buttonWidth = System.Math.Min(buttonSize.Width, area.Width);
            graphics.FillRectangle(Brushes.LightGray, new Rectangle(area.X, area.Y, IMAGE_SIZE, IMAGE_SIZE));
            // The file row starts right under the square.
            var rowTop = area.Y + IMAGE_SIZE;
            // For example, with an area 200 wide and a button 80 wide, the box is 119 wide and
            // ends where the button begins.
            graphics.DrawRectangle(FormsDraw.LinePen, new Rectangle(area.X, rowTop, area.Width - buttonWidth - 1, buttonSize.Height - 1));
            FormsDraw.DrawButton(graphics, new Rectangle(area.Right - buttonWidth, rowTop, buttonWidth, buttonSize.Height), config);
            base.Paint(graphics);
        }
    }
}
