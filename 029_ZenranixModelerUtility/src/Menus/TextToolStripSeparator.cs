/*
 * Draws a menu separator that carries a caption: gray text at the left, then a horizontal line to
 * the right edge, with its preferred size taken from the measured text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Menus
{
    /// <summary>
    /// A menu separator that shows a caption: the text in gray, with the separator line after it.
    /// </summary>
    public class TextToolStripSeparator : ToolStripSeparator
    {
        public TextToolStripSeparator(string text)
        {
            Text = text;
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            var textSize = TextRenderer.MeasureText(Text, Font);
            // The width is the text width plus twice the horizontal padding; text 50 wide with
            // padding 4 and 4 gives 50 + 16 = 66, and the height is the text height plus 4.
            return new Size(textSize.Width + 2 * Padding.Horizontal, textSize.Height + 4);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var textSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
            var textLeft = Padding.Left + 4;
            var textTop = (Height - textSize.Height) / 2;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(textLeft, textTop), SystemColors.GrayText);
            // The line starts 4 pixels after the text and ends 2 pixels before the right edge; it
            // is skipped when the text already reaches the edge.
            var lineLeft = textLeft + textSize.Width + 4;
            var lineY = Height / 2;
            if (lineLeft < Width)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, lineLeft, lineY, Width - 2, lineY);
            }
        }
    }
}
