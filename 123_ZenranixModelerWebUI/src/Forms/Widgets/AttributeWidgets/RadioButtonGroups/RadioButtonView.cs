/*
 * Measures and paints one radio button with an optional label using GDI+. CalculateSize gives a
 * size that a caller can use for RelativeRectangle. DrawRadioButton then shifts that rectangle by
 * an offset and draws a gradient circle with the trimmed label to its right. Both methods derive
 * the circle size from the font height, so measuring and drawing agree.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups
{
    internal class RadioButtonView
    {
        private const int LABEL_MARGIN = 5;
        private const int LABEL_PADDING = 2;
        private const int RADIO_BUTTON_MARGIN = 2;
        private readonly string label;
        private readonly bool editable;

        public RadioButtonView(string label, bool editable)
        {
            this.label = label;
            this.editable = editable;
        }

        /// <summary>
        /// Position relative to the parent. It must be set before DrawRadioButton, which only
        /// offsets it.
        /// </summary>
        public Rectangle RelativeRectangle { get; set; }

        private static readonly Font font = FormsDraw.ButtonFont;

        private static readonly StringFormat stringFormat = new StringFormat
        {
            Trimming = StringTrimming.EllipsisCharacter,
            FormatFlags = StringFormatFlags.NoWrap
        };

        private static int ComputeTextHeight(Graphics graphics)
        {
            return (int)Math.Ceiling(font.GetHeight(graphics));
        }

        /// <summary>
        /// Example: a text height of 16 gives a circle of 12, and a label measuring 40 adds 45, so
        /// the width is min(57, maxWidth) and the height is 20. An empty label adds neither width
        /// nor margin.
        /// </summary>
        public Size CalculateSize(Graphics graphics, int maxWidth)
        {
            var height = ComputeTextHeight(graphics);
            var radiusRadioButton = height - LABEL_PADDING * 2;
            var labelWidth = label != "" ? SizeUtil.Ceiling(graphics.MeasureString(label, font)).Width + LABEL_MARGIN : 0;

            return new Size(Math.Min(radiusRadioButton + labelWidth, maxWidth), height + LABEL_PADDING * 2);
        }

        public void DrawRadioButton(Graphics graphics, int offsetX, int offSetY)
        {
            var relativeRectangle = RelativeRectangle;
            relativeRectangle.Offset(offsetX, offSetY);
            int textHeight = ComputeTextHeight(graphics);
            int radius = textHeight - LABEL_PADDING * 2;

            var rectangleRadioButton = new Rectangle(relativeRectangle.X, relativeRectangle.Y + LABEL_PADDING + RADIO_BUTTON_MARGIN, radius, radius);

            var gp = new GraphicsPath();
            gp.AddEllipse(rectangleRadioButton);

            // A non-editable button is filled flat light gray instead of the white-to-light-blue
            // gradient.
            var gradientStartColor = editable ? Color.White : Color.LightGray;
            var gradientEndColor = editable ? Color.LightBlue : Color.LightGray;

            var gradientBrush = new LinearGradientBrush(rectangleRadioButton, gradientStartColor, gradientEndColor, LinearGradientMode.Vertical);

            graphics.FillPath(gradientBrush, gp);
            graphics.DrawEllipse(FormsDraw.LinePen, rectangleRadioButton);

            if (label != "")
            {
                // The label fills the rest of the rectangle after the circle and margin, inset
                // vertically by the padding. NoWrap with ellipsis trimming keeps overlong text on
                // one line.
                var rectangleLabel = new Rectangle(relativeRectangle.X + rectangleRadioButton.Width + LABEL_MARGIN, relativeRectangle.Y + LABEL_PADDING, relativeRectangle.Width - (rectangleRadioButton.Width + LABEL_MARGIN), relativeRectangle.Height - LABEL_PADDING*2);

                graphics.DrawString(label, font, Brushes.Black, rectangleLabel, stringFormat);
            }
        }
    }
}
