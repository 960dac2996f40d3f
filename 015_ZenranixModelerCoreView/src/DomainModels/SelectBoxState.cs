/*
 * Short-lived state after a press on a box view that decides between a click and a drag. The
 * offset stores the press point relative to the box's top-left corner, so box position plus offset
 * equals the press point. A move of at least DRAG_THRESHOLD on either axis switches to
 * DragBoxState with the same offset. A release without a drag updates the selection, and a
 * double-click opens the box's properties.
 */
using System;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal class SelectBoxState : EditState
    {
        private const int DRAG_THRESHOLD = 10;
        private readonly IDomainBoxView boxView;
        private readonly SizeF offset;

        internal SelectBoxState(DomainModelEditor editor, IDomainBoxView boxView, PointF mouse, IKeysPressedProvider keysPressedProvider) :
            base(editor, mouse, keysPressedProvider)
        {
            this.boxView = boxView;
            // For example, a box at (50,40) pressed at (60,45) gives an offset of (10,5).
            offset = new SizeF(mouse.X - boxView.Rectangle.X, mouse.Y - boxView.Rectangle.Y);
        }

        internal override void MouseMove(PointF point)
        {
            base.MouseMove(point);

            if (Editable)
            {
                // Read-only models neither select nor drag on move; the selection then only
                // changes on release.
                if (!Selection.Contains(boxView))
                {
                    Selection.Set(boxView);
                }

                // The box does not move in this state, so this measures the distance from the
                // press point. Continuing the example, a move to (70,45) gives |50+10−70| = 10,
                // which reaches the threshold and starts a drag.
                if (Math.Abs(boxView.Rectangle.X + offset.Width - point.X) >= DRAG_THRESHOLD
                    || Math.Abs(boxView.Rectangle.Y + offset.Height - point.Y) >= DRAG_THRESHOLD)
                {
                    Editor.EnterState(new DragBoxState(Editor, boxView, offset, point, KeysPressedProvider));
                }
            }
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            if (KeysPressedProvider.CommonModifierPressed)
            {
                // Toggling only applies within a selection made purely of boxes; a mixed selection
                // is replaced by this box.
                if (Selection.Objects.All(o => o is IDomainBoxView))
                {
                    Selection.Toggle(boxView);
                }
                else
                {
                    Selection.Set(boxView);
                }
            }
            else if (!Selection.Contains(boxView))
            {
                // A plain click on an already selected box keeps the current multi-selection
                // intact.
                Selection.Set(boxView);
            }

            Editor.SelectPointer();
        }

        internal override void MouseDoubleClick(MouseEventArgs e)
        {
            base.MouseDoubleClick(e);
            // The pointer state is restored before the properties editor opens.
            Editor.SelectPointer();
            Editor.EditProperties(boxView);
        }
    }
}
