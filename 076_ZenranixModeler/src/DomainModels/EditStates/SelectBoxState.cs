/*
 * Edit state entered after pressing the mouse on a domain box. Moving selects the box and hands
 * over to DragBoxState once the pointer is 10 pixels from the press point; releasing updates the
 * selection, with Ctrl toggling; double-clicking opens the box's properties. Release and
 * double-click both return the editor to the pointer.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.DomainModels.EditStates
{
	internal class SelectBoxState : EditState
	{
		private const int DRAG_THRESHOLD = 10;

		private readonly IDomainBoxView boxView;
		private readonly Size offset;

		internal SelectBoxState(DomainModelEditor editor, IDomainBoxView boxView, Point mouse)
			: base(editor, mouse)
		{
			this.boxView = boxView;
			// Press point relative to the box's corner: a box at (50,40) pressed at (60,45) gives
			// offset (10,5), so Rectangle plus offset is the press point.
			offset = new Size(mouse.X - boxView.Rectangle.X, mouse.Y - boxView.Rectangle.Y);
		}

		internal override void MouseMove(MouseEventArgs e)
		{
			base.MouseMove(e);
			if (Editable)
			{
				if (!Selection.Contains(boxView))
					Selection.Set(boxView);

				// Moving from (60,45) to (70,45) differs by 10 on X, meets the threshold and
				// starts a drag.
				if (Math.Abs(boxView.Rectangle.X + offset.Width - e.X) >= DRAG_THRESHOLD ||
					Math.Abs(boxView.Rectangle.Y + offset.Height - e.Y) >= DRAG_THRESHOLD)
					Editor.EnterState(new DragBoxState(Editor, boxView, offset, e.Location));
			}
		}

		internal override void MouseUp(MouseEventArgs e)
		{
			base.MouseUp(e);

			if (KeysUtil.ControlPressed())
			{
				// Ctrl toggles only when every selected object is a box (true also for an empty
				// selection); otherwise the selection is replaced.
				if (Selection.Objects.All(o => o is IDomainBoxView))
					Selection.Toggle(boxView);
				else
					Selection.Set(boxView);
			}
			else if (!Selection.Contains(boxView))

				Selection.Set(boxView);
			Editor.SelectPointer();
		}

		internal override void MouseDoubleClick(MouseEventArgs e)
		{
			base.MouseDoubleClick(e);
			Editor.SelectPointer();
			Editor.EditProperties(boxView);
		}
	}
}
