/*
 * Changes an annotation's width by dragging its handle horizontally. An undo transaction opened on
 * entry is rolled back and reopened on every move, and the width is then changed by the total
 * distance from the press. This way each move starts from the original width instead of adding up.
 * Release commits the last transaction, and Escape rolls it back.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.EditStates;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.EditStates {
	/// <summary>
	/// Controls increasing a width of the annotation by dragging handle of the annotation.
	/// </summary>
	class ResizeAnnotationState : EditState {
		/// <summary>
		/// Text used by the UndoManager. 
		/// </summary>
		const string UNDO_DESCRIPTION = "resize annotation";
		readonly AnnotationView annotationView;
		readonly int originalX;

		public ResizeAnnotationState(DomainModelEditor editor, AnnotationView annotationView, System.Drawing.Point mouse)
			: base(editor, mouse) {

			this.annotationView = annotationView;
			this.originalX = mouse.X;
		}

		internal override void EnterState() {
			base.EnterState();
			Editor.SetCursor(Cursors.SizeWE);
			UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);
		}

		internal override void MouseMove(MouseEventArgs e) {
			base.MouseMove(e);

			UndoManager.RollbackTransaction(DomainModel);
			UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);

			// Example: pressed at x=200 and now at x=230 gives 30; now at x=180 gives -20.
			int xMovement = Mouse.X - originalX;
			annotationView.IncreaseWidth(xMovement);

			Editor.RebuildContents();
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);
			UndoManager.CommitTransaction(DomainModel);
			Editor.SelectPointer();
		}

		protected override void LeaveState() {
			base.LeaveState();
			UndoManager.RollbackTransaction(DomainModel);
			Editor.RebuildContents();
		}
	}
}
