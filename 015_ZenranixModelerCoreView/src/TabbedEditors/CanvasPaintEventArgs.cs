/*
 * Paint arguments that add the visible area, in unscaled canvas units, to the graphics and clip
 * rectangle.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    public class CanvasPaintEventArgs : PaintEventArgs
    {
        public RectangleF VisibleRect { get; }

        public CanvasPaintEventArgs(Graphics graphics, RectangleF visibleRect, RectangleF clipRect)
            : base(graphics, clipRect)
        {
            VisibleRect = visibleRect;
        }
    }
}
