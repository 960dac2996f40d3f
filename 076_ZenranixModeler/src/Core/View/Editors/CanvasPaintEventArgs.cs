/*
 * Carries the canvas-space visible rectangle alongside the standard graphics and clip rectangle
 * when the canvas raises Paint.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    public class CanvasPaintEventArgs : PaintEventArgs
    {
        public RectangleF VisibleRect { get; }

        public CanvasPaintEventArgs(Graphics graphics, RectangleF visibleRect, RectangleF clipRect) : base(graphics, clipRect)
        {
            VisibleRect = visibleRect;
        }
    }
}
