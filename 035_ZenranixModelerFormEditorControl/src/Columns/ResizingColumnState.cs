/*
 * The position starts at the press X and follows the mouse, bounded by the drag rectangle's Left
 * and Right. It is drawn as a 3-pixel blue line across the rectangle's height, and on mouse up it
 * is passed to the drag point before the control returns to pointer state.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls.Columns
{
	/// <summary>
	/// Responsible for resizing grid columns.
	/// </summary>
	internal class ResizingColumnState : EditState
	{
		private readonly ColumnDragPoint dragPoint;
		private readonly Pen pen = new Pen(Brushes.Blue, 3);
		private int position;

		public ResizingColumnState(FormEditorControl formEditorControl, ColumnDragPoint dragPoint, Point location, IKeysPressedProvider keysPressedProvider)
			: base(formEditorControl, keysPressedProvider)
		{
			this.dragPoint = dragPoint;
			position = location.X;
		}

		internal override void Enter()
		{
			formEditorControl.UpdateCursor(Cursors.VSplit);
		}

		internal override void MouseMove(MouseEventArgs e)
		{
			position = MathUtil.Bounded(dragPoint.Rectangle.Left, dragPoint.Rectangle.Right, e.Location.X);
		}

		internal override void LeftMouseUp(MouseEventArgs e)
		{
			// The column changes only here; mouse moves only update the preview line.
			dragPoint.SetPosition(position);
			formEditorControl.EnterPointerState();
		}

		internal override void Paint(Graphics graphics)
		{
			graphics.DrawLine(pen, position, dragPoint.Rectangle.Top, position, dragPoint.Rectangle.Bottom);
		}
	}
}
