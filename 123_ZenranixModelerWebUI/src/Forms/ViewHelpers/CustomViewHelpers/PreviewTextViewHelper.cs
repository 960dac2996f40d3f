/*
 * Renders a single line of preview text in Segoe UI, styled by the definition's bold, italic, size
 * and color. It truncates the text with an ellipsis to fit the width given to CalculateSize. Paint
 * draws the text that CalculateSize prepared, so CalculateSize must run first.
 */
using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{
    internal class PreviewTextViewHelper : PreviewViewHelper
    {
        private readonly Font font;
        private readonly Color fontColor;

        private readonly string content;
        private string formattedContent;

        internal PreviewTextViewHelper(TextPreviewDefinition props) : base(props)
        {
            var fontStyle = FontStyle.Regular;
            if (props.Bold)
            {
                fontStyle |= FontStyle.Bold;
            }

            if (props.Italic)
            {
                fontStyle |= FontStyle.Italic;
            }

            // Without a font size the text takes the size of the default font.
            font = new Font("Segoe UI", props.FontSize ?? SystemFonts.DefaultFont.Size, fontStyle);
            fontColor = ParseColor(props.FontColor);
            content = props.Content;
        }

        public override int GetMinimumWidth(Graphics graphics)
        {
            // Empty text needs no width at all.
            if (content == string.Empty)
            {
                return 0;
            }
            // The narrowest the text can get is its first character followed by an ellipsis
            // character.
            var firstLetterSize = SizeUtil.Ceiling(graphics.MeasureString(content.Substring(0, 1) + "…", font));
            return firstLetterSize.Width;
        }

        public override int? GetPreferredWidth(Graphics graphics)
        {
            // The full, untruncated text width, rounded up.
            return SizeUtil.Ceiling(graphics.MeasureString(content, font)).Width;
        }

        public override void Paint(Graphics g)
        {
            // Without a parsed color the text is painted in black.
            var brush = fontColor != Color.Empty ? new SolidBrush(fontColor) : Brushes.Black;
            g.DrawString(formattedContent, font, brush, location.X, location.Y);
        }

        public override void CalculateSize(Graphics graphics, int maxWidth)
        {
            formattedContent = content;

            // Only text wider than maxWidth is shortened. It drops one character at a time until
            // the rest plus "..." fits, and if every character is dropped, only "..." is left.
            if (graphics.MeasureString(content, font).Width > maxWidth)
            {
                var charsLeft = this.formattedContent.Length;
                while (graphics.MeasureString(formattedContent + "...", font).Width > maxWidth)
                {
                    formattedContent = content.Substring(0, --charsLeft);
                    if (charsLeft == 0)
                    {
                        break;
                    }
                }

                formattedContent += "...";
            }
            var size = SizeUtil.Ceiling(graphics.MeasureString(formattedContent, font));
            this.height = size.Height;
            // The reported width is always the full width given, while the height comes from the
            // text actually drawn.
            this.width = maxWidth;
        }
    }
}
