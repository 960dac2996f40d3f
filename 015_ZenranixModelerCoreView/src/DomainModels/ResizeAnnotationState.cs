/*
 * Edit state active while an annotation's resize handle is dragged. Entering opens an undo
 * transaction. Each mouse move rolls it back, reopens it, and applies the width change measured
 * from the original press, so the width always comes from the total drag distance rather than
 * adding up per move. MouseUp commits the transaction and returns to the pointer tool.
 */
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal class ResizeAnnotationState : EditState
    {
        private const string UNDO_DESCRIPTION = "resize annotation";

        private readonly AnnotationView annotationView;
        private readonly float originalX;

        public ResizeAnnotationState(DomainModelEditor editor, AnnotationView annotationView, Eto.Drawing.PointF mouse, IKeysPressedProvider keysPressedProvider) : base(editor, mouse, keysPressedProvider)
        {
            this.annotationView = annotationView;

            // Anchor for all width changes during this drag.
            originalX = mouse.X;
        }

        internal override void EnterState()
        {
            base.EnterState();
            Editor.SetCursor(Cursors.VerticalSplit);
            UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);
        }

        internal override void MouseMove(Eto.Drawing.PointF point)
        {
            base.MouseMove(point);

            UndoManager.RollbackTransaction(DomainModel);
            UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);

            // For example, a press at x=100 and a move to 130 widens by 30; a following move to
            // 120 first undoes that and then widens by 20, not by 50.
            var diff = Mouse.X - originalX;
            annotationView.IncreaseWidth(diff);
            // The rebuild makes the new width visible during the drag.
            Editor.RebuildContents();
        }

        internal override void MouseUp(MouseEventArgs e) {
            base.MouseUp(e);
            UndoManager.CommitTransaction(DomainModel);
            Editor.SelectPointer();
        }

        protected override void LeaveState()
        {
            base.LeaveState();
            // If the state is left without a commit, the open transaction is undone and the
            // contents are rebuilt to drop the preview.
            UndoManager.RollbackTransaction(DomainModel);
            Editor.RebuildContents();
        }
    }
}
