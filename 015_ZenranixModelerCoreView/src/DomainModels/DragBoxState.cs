using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Moves the selected boxes with the mouse, snapped to the grid. Every move is one pending
    /// step in an open transaction, so only the final position is committed as one undo step.
    /// </summary>
    internal class DragBoxState : EditState
    {
        private const string UNDO_DESCRIPTION = "move element(s)";

        private readonly IDomainBoxView mouseDownBoxView;
        private readonly SizeF offset;
        private readonly IList<IDomainBoxView> selectedBoxViews;

        internal DragBoxState(DomainModelEditor editor, IDomainBoxView mouseDownBoxView, SizeF offset, PointF mouse, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouse, keysPressedProvider)
        {
            this.mouseDownBoxView = mouseDownBoxView;
            this.offset = offset;
            // The selection is captured once, at drag start, so items selected later are not
            // moved.
            selectedBoxViews = Selection.GetAll<IDomainBoxView>();
        }

        internal override void EnterState()
        {
            base.EnterState();
            UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);
        }

        internal override void MouseMove(PointF point)
        {
            base.MouseMove(point);
            // Undoing the previous step first makes every move relative to the original positions
            // instead of adding up.
            UndoManager.RollbackTransaction(DomainModel);
            UndoManager.BeginTransaction(DomainModel, UNDO_DESCRIPTION);

            SizeF vector = ComputeVector();
            if (vector.Width != 0 || vector.Height != 0)
            {
                foreach (IDomainBoxView selectedBoxView in selectedBoxViews)
                {
                    selectedBoxView.Move(vector);
                }
            }
            Editor.RebuildContents();
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            UndoManager.CommitTransaction(DomainModel);
            Editor.SelectPointer();
        }

        protected override void LeaveState()
        {
            base.LeaveState();
            // Escape or leaving without a mouse-up discards the whole move.
            UndoManager.RollbackTransaction(DomainModel);
            Editor.RebuildContents();
        }

        /// <summary>
        /// Movement follows the box under the mouse, snapped to the grid; e.g. snapped 120 with the
        /// box at 100 gives dx = 20. No box may end up at a negative location, so the movement is
        /// limited by the leftmost and topmost selected boxes.
        /// </summary>
        private SizeF ComputeVector()
        {
            float leftToFar = -selectedBoxViews.Select(view => view.Rectangle.X).Min();
            float topToClose = -selectedBoxViews.Select(view => view.Rectangle.Y).Min();

            float willBeX = Grid.Snap(Mouse.X - offset.Width);
            float willBeY = Grid.Snap(Mouse.Y - offset.Height);
            float dx = willBeX - mouseDownBoxView.Rectangle.X;
            float dy = willBeY - mouseDownBoxView.Rectangle.Y;

            return new SizeF(Math.Max(dx, leftToFar), Math.Max(dy, topToClose));
        }
    }
}
