using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core.View.Drawing;
using DrawUtil = Zenranix.Modeler.Core.View.Drawing.DrawUtil; // 029 Utility.DrawUtil has the same name
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Drags a selection rectangle from the press point; on release the boxes inside it are
    /// selected.
    /// </summary>
    internal class DragSelectionRectangleState : EditState
    {
        private readonly PointF mouseDownLocation;

        internal DragSelectionRectangleState(DomainModelEditor editor, PointF mouseDownLocation, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouseDownLocation, keysPressedProvider)
        {
            this.mouseDownLocation = mouseDownLocation;
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            RectangleF boxRectangle = DrawUtil.GetRectangle(mouseDownLocation, Mouse);
            graphics.FillRectangle(StyleSheet.DragSelectionRectangleBrush, boxRectangle);
            graphics.DrawRectangle(StyleSheet.DragSelectionRectanglePen, boxRectangle);
        }

        internal override void MouseMove(PointF point)
        {
            base.MouseMove(point);
            // Every move repaints, because Paint draws the rectangle from the current mouse.
            Editor.Canvas.Invalidate();
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            RectangleF boxRectangle = DrawUtil.GetRectangle(mouseDownLocation, Mouse);
            var selectedViews = DomainModelView.GetBoxesInsideRectangle(boxRectangle);
            // With the modifier key held, boxes are added to the selection only if everything
            // already selected is a box; otherwise the selection is replaced.
            if (KeysPressedProvider.CommonModifierPressed && Selection.Objects.All(o => o is IDomainBoxView))
            {
                Selection.AddMany(selectedViews);
            }
            else
            {
                Selection.SetMany(selectedViews);
            }
            Editor.SelectPointer();
        }
    }
}
