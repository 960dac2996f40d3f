using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class DragBoxState : EditState {
		readonly IDomainBoxView mouseDownBoxView;
		readonly Size offset;
		readonly IList<IDomainBoxView> selectedBoxViews;

		internal DragBoxState(DomainModelEditor editor, IDomainBoxView mouseDownBoxView, Size offset, Point mouse)
			: base(editor, mouse) {
			this.mouseDownBoxView = mouseDownBoxView;
			this.offset = offset;
			// The selection is captured once, at drag start, so items selected later are not
			// moved.
			selectedBoxViews = Selection.GetAll<IDomainBoxView>();
		}

		internal override void EnterState() {
			base.EnterState();
			// The open transaction lets each mouse move be rolled back and replaced, so only the
			// final position is committed as one undo step.
			UndoManager.BeginTransaction(DomainModel, "move element(s)");
		}

		internal override void MouseMove(System.Windows.Forms.MouseEventArgs e) {
			base.MouseMove(e);
			// Undoing the previous step first makes every move relative to the original positions
			// instead of adding up.
			UndoManager.RollbackTransaction(DomainModel);
			UndoManager.BeginTransaction(DomainModel, "move element(s)");

			Size vector = ComputeVector();
			if (vector.Width != 0 || vector.Height != 0) {
				foreach (IDomainBoxView selectedBoxView in selectedBoxViews) {
					selectedBoxView.Move(vector);
				}
			}
			Editor.RebuildContents();
		}

		internal override void MouseUp(System.Windows.Forms.MouseEventArgs e) {
			base.MouseUp(e);
			UndoManager.CommitTransaction(DomainModel);
			Editor.SelectPointer();
		}

		protected override void LeaveState() {
			base.LeaveState();
			// Escape or leaving without a mouse-up discards the whole move.
			UndoManager.RollbackTransaction(DomainModel);
			Editor.RebuildContents();
		}

		Size ComputeVector() {
			// moves with at most one pixel freedom in negative direction, because the boxes must be aligned with the grid

			int leftToFar = -selectedBoxViews.Select(ev => ev.Rectangle.X).Min();
			int topToClose = -selectedBoxViews.Select(ev => ev.Rectangle.Y).Min();

			// aligned or not, it should be integer number of steps on the grid
			int willBeX = Grid.Snap(Mouse.X - offset.Width);
			int willBeY = Grid.Snap(Mouse.Y - offset.Height);
			// Movement follows the box under the mouse; e.g. snapped 120 with the box at 100 gives
			// dx = 20.
			int dx = willBeX - mouseDownBoxView.Rectangle.X;
			int dy = willBeY - mouseDownBoxView.Rectangle.Y;

			// before max(), dx is the distance the last element should move, absolutely.
			// we cannot allow negative locations, so apply an extra movement to the first element.
			return new Size(Math.Max(dx, leftToFar), Math.Max(dy, topToClose));
		}
	}
}
