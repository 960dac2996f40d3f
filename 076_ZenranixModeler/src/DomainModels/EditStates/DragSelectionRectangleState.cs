/*
 * Rubber-band selection: a translucent rectangle is painted from the mouse-down point to the
 * current mouse, and each move invalidates the canvas so it redraws. On release, the boxes inside
 * the rectangle become the selection.
 */
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class DragSelectionRectangleState : EditState {
		static readonly Pen pen = new Pen(Color.Gray, 1);
		static readonly Brush brush = new SolidBrush(Color.FromArgb(20, 0, 0, 255));
		readonly Point mouseDownLocation;

		internal DragSelectionRectangleState(DomainModelEditor editor, Point mouseDownLocation) : base(editor, mouseDownLocation) {
			this.mouseDownLocation = mouseDownLocation;
		}

		internal override void Paint(Graphics g) {

			Rectangle boxRectangle = DrawUtil.GetRectangle(mouseDownLocation, Mouse);
			g.FillRectangle(brush, boxRectangle);
			g.DrawRectangle(pen, boxRectangle);
		}

		internal override void MouseMove(System.Windows.Forms.MouseEventArgs e) {
			base.MouseMove(e);
			Editor.Canvas.Invalidate();
		}

		internal override void MouseUp(System.Windows.Forms.MouseEventArgs e) {
			base.MouseUp(e);
			Rectangle boxRectangle = DrawUtil.GetRectangle(mouseDownLocation, Mouse);
			var selectedView = DomainModelView.GetBoxesInsideRectangle(boxRectangle);
			// Ctrl adds to the selection only when everything already selected is a box view, so
			// boxes are not mixed with other kinds of selected views; otherwise the selection is
			// replaced.
			if (KeysUtil.ControlPressed() && Selection.Objects.All(o => o is IDomainBoxView)) {
				// this is the CTRL key combination
				Selection.AddMany(selectedView);
			} else {
				Selection.SetMany(selectedView);
			}
			Editor.SelectPointer();
		}
	}
}
