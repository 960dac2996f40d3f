/*
 * Handles editor input while no other interaction is in progress. MouseMove hit-tests the pointer
 * and stores what it finds: an action button of the selected view, a clickable region or badge, a
 * column border, and a hover target. LeftMouseDown then acts on those stored results, either
 * running a button or handing off to SelectingWidgetState or ResizingColumnState. Keys navigate,
 * edit captions, open context menus and move the selected view. DragOver records the view under a
 * drag and whether it accepts the dragged view, DragDrop inserts it by move or copy, and Paint
 * draws outlines and buttons from the same shared fields.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.FormEditorControls.ActionButtons;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.FormEditorControls.Columns;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using IKeysPressedProvider = Zenranix.Modeler.Utility.IKeysPressedProvider;

namespace Zenranix.Modeler.FormEditorControls
{
    internal class PointerState : EditState
    {
        private readonly IDragDropHelper dragDropHelper;
        /// <summary>
        /// Set by MouseMove to the column border under the pointer, or null; LeftMouseDown uses it
        /// to choose resizing over selecting.
        /// </summary>
        private ColumnDragPoint dragPoint;
        /// <summary>
        /// Clickable region or badge under the pointer from the last MouseMove; it is looked up
        /// only when no action button is hit, so at most one of the two is set.
        /// </summary>
        private IClickableRegion clickableView;
        /// <summary>
        /// Action button of the selected view under the pointer; when set, the next left press runs
        /// it and does nothing else.
        /// </summary>
        private ActionButton actionButton;
        /// <summary>
        /// View under the pointer during the current drag, refreshed on every DragOver and cleared
        /// after a drop or when the drag leaves.
        /// </summary>
        private IView dragOverView;
        /// <summary>
        /// Whether dragOverView accepts the dragged view; Paint outlines the drop target only while
        /// this is true.
        /// </summary>
        private bool canDrop;
        /// <summary>
        /// Hover target outlined by Paint; null while the pointer is over a column border or action
        /// button, or after it leaves the canvas.
        /// </summary>
        private IView thingyToBeSelected;

        public PointerState(FormEditorControl formEditorControl, IKeysPressedProvider keysPressedProvider, IDragDropHelper dragDropHelper) : base(formEditorControl, keysPressedProvider)
        {
            this.dragDropHelper = dragDropHelper;
        }

        /// <summary>
        /// Acts on the hit-test results of the preceding MouseMove rather than testing again at
        /// e.Location.
        /// </summary>
        internal override void LeftMouseDown(MouseEventArgs e)
        {
            if (actionButton != null)
            {
                actionButton.Action();
                return;
            }

            // Clicking a region does not end the handling: the press still selects the view under
            // the pointer, because dragPoint is always null when a clickable region was found.
            clickableView?.Click(e.Location);

            if (dragPoint == null)
            {
                var selection = GetSelection(e.Location);

                // The selection is set before entering SelectingWidgetState, so a later drag or
                // double-click acts on the view just pressed.
                formEditorControl.Selection = selection;
                formEditorControl.EnterState(new SelectingWidgetState(formEditorControl, selection, e.Location, KeysPressedProvider));
            }
            else
            {
                // Pressing on a column border starts a resize and leaves the selection unchanged.
                formEditorControl.EnterState(new Columns.ResizingColumnState(formEditorControl, dragPoint, e.Location, KeysPressedProvider));
            }
        }

        internal override void RightMouseDown(MouseEventArgs e)
        {
            // A right press inside the current selection keeps it, so the menu targets the
            // selected view; when the form itself is selected, the view under the pointer is
            // selected instead.
            IView selection = formEditorControl.Selection;

            if (selection == formEditorControl.FormView || !selection.Rectangle.Contains(e.Location))
            {
                selection = GetSelection(e.Location);
                formEditorControl.Selection = selection;
            }

            ShowContextMenu(selection, e.Location);
        }

        /// <summary>
        /// Empty space yields the form view itself, so callers get a view to select rather than
        /// null.
        /// </summary>
        private IView GetSelection(Point location)
        {
            return formEditorControl.FormView.GetViewAt(location) ?? formEditorControl.FormView;
        }

        private void ShowContextMenu(IView selection, Point location)
        {
            var contextMenuItems = formEditorControl.FormView.GetContextMenuItems(selection, location);
            // No menu is shown when the view offers no items.
            if (contextMenuItems.Any())
            {
                var contextMenuStrip = new SingleUseContextMenuStrip();
                contextMenuStrip.Items.AddRange(contextMenuItems.ToArray());
                formEditorControl.Canvas.ShowContextMenu(contextMenuStrip, location);
            }
        }

        /// <summary>
        /// Recomputes all hover state on each move: action button first, then clickable region,
        /// then column border. Each is checked only if the earlier ones found nothing, and the
        /// cursor is chosen to match.
        /// </summary>
        internal override void MouseMove(MouseEventArgs e)
        {
            dragPoint = null;

            var viewWithActionButtons = formEditorControl.Selection as IViewWithActionButtons;
            // Only the selected view's action buttons are hit-tested; a Graphics is created
            // because the lookup needs one, and it is disposed right after.
            actionButton = viewWithActionButtons.Apply(swo =>
            {
                using (var graphics = formEditorControl.CreateGraphics())
                {
                    return ActionButtonsUtil.FindOperationButton(graphics, swo, e.Location);
                }
            });

            clickableView = actionButton == null ? FindClickableView(e) : null;

            if (clickableView != null || actionButton != null)
            {
                formEditorControl.UpdateCursor(Cursors.Hand);
            }
            else
            {
                // Column borders are searched only when nothing clickable is under the pointer, so
                // buttons and clickable regions win over resizing.
                dragPoint = FindDragPoint(e.Location);
                formEditorControl.UpdateCursor(dragPoint != null ? Cursors.VSplit : Cursors.Default);
            }

            if (actionButton != null)
            {
                formEditorControl.ShowToolTip(actionButton.Text, e.Location);
            }

            else
            {
                formEditorControl.HideToolTip();
            }

            // Hovering a clickable region still sets a hover target, but a column border or action
            // button suppresses it.
            thingyToBeSelected = null;
            if (dragPoint == null && actionButton == null)
            {
                thingyToBeSelected = GetSelection(e.Location);
            }

            // Repaints so the hover outline and buttons follow the pointer.
            formEditorControl.InvalidateCanvas();
        }

        internal override void MouseLeave()
        {
            // Clears the hover target so no outline remains after the pointer leaves.
            thingyToBeSelected = null;

            formEditorControl.InvalidateCanvas();
        }

        /// <summary>
        /// Collects the form view's visible children that are clickable regions themselves,
        /// followed by the clickable badges of children that carry badges. The first whose
        /// ClickRectangle contains the pointer wins, so a view's own region takes precedence over
        /// any badge.
        /// </summary>
        private IClickableRegion FindClickableView(MouseEventArgs e)
        {
            var views = formEditorControl.FormView.GetVisibleChildren().ToArray();
            return views.OfType<IClickableRegion>().Concat(
                    views.OfType<IViewWithBadges>().SelectMany(v => v.GetBadges().OfType<IClickableRegion>()))
                .FirstOrDefault(w => w.ClickRectangle.Contains(e.Location));
        }

        /// <summary>
        /// The form view is appended after its visible children, so a child with columns is found
        /// before the form's own columns. Only views that allow resizing are tested, and the first
        /// hit wins.
        /// </summary>
        private ColumnDragPoint FindDragPoint(Point location)
        {
            return formEditorControl
                .FormView.GetVisibleChildren()
                .Append(formEditorControl.FormView)
                .OfType<IViewWithColumns>().Where(v => v.AllowResizing)
                .Select(view =>
                {
                    var columnRectangle = view.GetColumnRectangle;
                    if (!columnRectangle.Contains(location))
                    {
                        return null;
                    }

                    // A border is hit when the pointer lies strictly within 5 pixels of its
                    // position: for a border at 100, X from 96 to 104.
                    var dragColumnIndex = view.ColumnPositions.IndexOf(position => (position - 5) < location.X && location.X < (position + 5));
                    if (dragColumnIndex == -1)
                    {
                        return null;
                    }

                    // The drag area spans from the previous border (or the column area's left edge
                    // for the first border) to the next border (or its right edge for the last).
                    // With borders at 100, 200 and 300 and the middle one hit, it covers 100 to
                    // 300.
                    var left = dragColumnIndex == 0 ? view.GetColumnRectangle.Left : view.ColumnPositions[dragColumnIndex - 1];
                    var right = dragColumnIndex == view.ColumnPositions.Count - 1 ? view.GetColumnRectangle.Right : view.ColumnPositions[dragColumnIndex + 1];
                    // The callback captures dragColumnIndex, so the resize state moves exactly the
                    // border that was hit.
                    return new ColumnDragPoint(new Rectangle(left, view.GetColumnRectangle.Top, right - left, view.GetColumnRectangle.Height), position => view.SetColumnPosition(dragColumnIndex, position));
                }).FirstOrDefault(point => point != null);
        }

        internal override void KeyDown(KeyEventArgs e)
        {
            var selection = formEditorControl.Selection;

            if (IsArrowKey(e.KeyData))
            {
                // Arrow keys are passed to the editor's navigation as a direction.
                formEditorControl.Navigate(KeyToDirection(e.KeyData));
                e.Handled = true;
            }

            else if (e.KeyData == Keys.Enter)
            {
                selection?.EditProperties();
                e.Handled = true;
            }

            else if (e.KeyData == Keys.F2)
            {
                // F2 opens caption editing with '\0' in place of a typed character; the cast gives
                // null when the selection has no caption.
                formEditorControl.EditCaption(selection as IViewWithCaption, '\0');
                e.Handled = true;
            }

            else if (e.KeyData == Keys.Space)
            {
                // Space clicks a clickable selection at the top-left corner of its click area.
                var clickableView = (selection as IClickableRegion);
                clickableView?.Click(clickableView.ClickRectangle.Location);
                e.Handled = true;
            }

            else if (KeysUtil.IsContextMenuKey(e.KeyData))
            {
                // The menu is placed at the selection's top-left corner clamped into the visible
                // viewport, then offset by 5 pixels. With a viewport from X 0 to 800 and a
                // selection at X -40, the menu opens at X 5.
                var pointerLocation = selection.Rectangle.GetTopLeft();
                var canvasBounds = formEditorControl.Canvas.ViewPortBounds;
                var halfWayX = Math.Min(Math.Max(canvasBounds.Left, pointerLocation.X), canvasBounds.Right);
                var halfWayY = Math.Min(Math.Max(canvasBounds.Top, pointerLocation.Y), canvasBounds.Bottom);
                pointerLocation = new Point(halfWayX, halfWayY);
                ShowContextMenu(selection, pointerLocation + new Size(5, 5));
                e.Handled = true;
            }

            else if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                // LButton (1) | MButton (4) | Space (32) is 37, the value of Keys.Left, so this
                // branch matches Ctrl+Left and moves the selection left when it supports that.
                if (selection is IMoveLeftRight view && view.CanMoveLeft())
                {
                    view.MoveLeft();
                }
                
                // Navigation state is reset and the selection is scrolled into view whether or not
                // the view could move.
                formEditorControl.Navigator.Reset();
                formEditorControl.Canvas.EnsureVisible(formEditorControl.Selection.Rectangle);
                e.Handled = true;
            }

            else if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                // 1 | 2 | 4 | 32 is 39, the value of Keys.Right, so this branch matches
                // Ctrl+Right.
                if (selection is IMoveLeftRight view && view.CanMoveRight())
                {
                    view.MoveRight();
                }
                
                formEditorControl.Navigator.Reset();
                formEditorControl.Canvas.EnsureVisible(formEditorControl.Selection.Rectangle);
                e.Handled = true;
            }

            else if (e.KeyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                // RButton (2) | MButton (4) | Space (32) is 38, the value of Keys.Up, so this
                // branch matches Ctrl+Up.
                if (selection is IMoveUpDown view && view.CanMoveUp())
                {
                    view.MoveUp();
                }
                
                formEditorControl.Navigator.Reset();
                formEditorControl.Canvas.EnsureVisible(formEditorControl.Selection.Rectangle);
                e.Handled = true;
            }

            else if (e.KeyData == (Keys.Back | Keys.Space | Keys.Control))
            {
                // Back (8) | Space (32) is 40, the value of Keys.Down, so this branch matches
                // Ctrl+Down.
                if (selection is IMoveUpDown view && view.CanMoveDown())
                {
                    view.MoveDown();
                }
                
                formEditorControl.Navigator.Reset();
                formEditorControl.Canvas.EnsureVisible(formEditorControl.Selection.Rectangle);
                e.Handled = true;
            }
        }

        internal override void KeyPress(KeyPressEventArgs e)
        {
            var key = e.KeyChar;
            // Only letters and digits start caption editing, with the typed character; other
            // characters are left alone.
            if (!char.IsLetterOrDigit(key))
            {
                return;
            }

            var selection = formEditorControl.Selection;
            var viewWithCaption = selection as IViewWithCaption;
            if (viewWithCaption == null)
            {
                // A selection without a caption that is a drop zone first gets a new text view
                // inserted, without selecting it, so typing into a drop zone creates a text to
                // edit.
                var dropZone = selection as IDropZone;
                if (dropZone != null)
                {
                    var textView = formEditorControl.FormView.CreateText();
                    if (dropZone.CanInsertElement(textView) && ViewExtensions.InsertElement(dropZone, textView, false))
                    {
                        // The inserted element is looked up in the form after insertion rebuilt
                        // it, and that child is edited rather than textView itself.
                        viewWithCaption = formEditorControl.FormView.FindEqualChild<ITextView>(textView);
                    }
                }
            }

            if (viewWithCaption != null)
            {
                // The key is marked handled only when a caption was found.
                e.Handled = true;
                formEditorControl.EditCaption(viewWithCaption, key);
            }
        }

        private static Direction KeyToDirection(Keys keys)
        {
            switch (keys)
            {
                case Keys.Up:
                    return Direction.Up;
                case Keys.Right:
                    return Direction.Right;
                case Keys.Down:
                    return Direction.Down;
                case Keys.Left:
                    return Direction.Left;
            }

            // Any other key falls back to Up.
            return Direction.Up;
        }

        internal override bool CanHandleEditAction(EditAction editAction)
        {
            // Only Delete is supported, and only for a selection that is deletable and currently
            // allows deletion.
            return editAction == EditAction.Delete && (formEditorControl.Selection as IDeletableView)?.CanBeDeleted() == true;
        }

        internal override bool HandleEditAction(EditAction editAction)
        {
            if (editAction != EditAction.Delete)
            {
                return false;
            }

            // The cast assumes CanHandleEditAction approved this selection; the form view's return
            // value becomes the new selection.
            formEditorControl.Selection = formEditorControl.FormView.DeleteSelection((IDeletableView)formEditorControl.Selection);
            return true;
        }

        internal override void Paint(Graphics graphics)
        {
            if (canDrop && dragOverView != null)
            {
                // Drop target outline, 3 pixels wide, shown only while the target accepts the
                // dragged view.
                graphics.DrawRectangle(new Pen(Color.LightSlateGray, 3), dragOverView.Rectangle);
            }

            // The hover outline is skipped for the current selection and for the form itself.
            if (thingyToBeSelected != null && thingyToBeSelected != formEditorControl.Selection && thingyToBeSelected != formEditorControl.FormView)
            {
                graphics.DrawRectangle(StyleSheet.HoverPen, thingyToBeSelected.Rectangle);
            }

            var viewWithActionButtons = formEditorControl.Selection as IViewWithActionButtons;
            if (viewWithActionButtons != null)
            {
                // Buttons are drawn for the selected view, the only view MouseMove hit-tests for
                // buttons.
                ActionButtonsUtil.DrawOperationButtons(graphics, viewWithActionButtons);
            }
        }

        internal override void DragOver(DragEventArgs e)
        {
            var draggingObject = dragDropHelper.GetSingle<object>(e.Data);

            var previousDragOverView = dragOverView;
            dragOverView = formEditorControl.FormView.GetViewAt(new Point(e.X, e.Y));

            // HandleFocusChanged receives the dragged object together with the new and previous
            // target views.
            FormEditorControl.HandleFocusChanged(draggingObject, dragOverView, previousDragOverView);

            var draggedView = GetDraggedView(e);
            // Data that maps to no view leaves the effect unchanged.
            if (draggedView == null)
            {
                return;
            }

            canDrop = CanDrop(draggedView);
            if (canDrop)
            {
                // The effect is set only when dropping is allowed.
                e.Effect = GetDragEffect(draggedView);
            }
        }

        private IMoveableView GetDraggedView(DragEventArgs e)
        {
            var dataObject = dragDropHelper.GetSingle<object>(e.Data);

            // The form view maps the dragged data to a view, including data not yet on the form.
            return formEditorControl.FormView.GetDragDropObject(dataObject);
        }

        private DragDropEffects GetDragEffect(IMoveableView draggedView)
        {
            // Copy when a modifier is held or when the item is not yet on the form (for example a
            // toolbox item); otherwise it is moved.
            var isNotInView = formEditorControl.FormView.FindEqualChild<IMoveableView>(draggedView) == null;
            if (KeysPressedProvider.CommonModifierPressed || isNotInView)
            {
                return DragDropEffects.Copy;
            }

            return DragDropEffects.Move;
        }

        private bool CanDrop(IMoveableView draggedView)
        {
            var dropZone = dragOverView as IDropZone;
            if (dropZone == null)
            {
                return false;
            }

            // Rejects drop zones that sit inside the dragged view.
            return dropZone.CanInsertElement(draggedView)
                && !dropZone.IsContainedBy(draggedView); // Cannot drop on self
        }

        internal override void DragDrop(DragEventArgs e)
        {
            var draggedView = GetDraggedView(e);

            // Copies always get Origin Copy; moves keep the dragged view's origin.
            var copy = DragOperationIsCopy(draggedView);
            var view = copy ? draggedView.GetCopy() : draggedView;
            view.Origin = copy ? ViewOrigin.Copy : draggedView.Origin;

            // The cast relies on DragOver having found dragOverView to be an accepting drop zone.
            // The element is inserted without selecting it, and Selection is set here instead, to
            // null if insertion failed.
            var inserted = ViewExtensions.InsertElement((IDropZone)dragOverView, view, false);

            formEditorControl.Selection = inserted ? view : null;
            // Resets drag state so Paint stops outlining the target.
            dragOverView = null;
            canDrop = false;
        }

        /// <summary>
        /// Decides copy for the drop itself: a held modifier forces copy. Otherwise a view already
        /// in the form, or whose container is the form view, is moved, and anything else is copied.
        /// GetDragEffect uses only the modifier and presence checks.
        /// </summary>
        private bool DragOperationIsCopy(IMoveableView draggedView)
        {
            if (KeysPressedProvider.CommonModifierPressed)
            {
                return true;
            }

            var isAlreadyInView = formEditorControl.FormView.FindEqualChild<IMoveableView>(draggedView) != null;
            var isDraggedInside = draggedView.ContainerView == formEditorControl.FormView;

            return !isDraggedInside && !isAlreadyInView;
        }

        internal override void DragLeave(EventArgs e)
        {
            // Clears drag state so no stale drop outline is painted.
            dragOverView = null;
            canDrop = false;
        }
    }
}
