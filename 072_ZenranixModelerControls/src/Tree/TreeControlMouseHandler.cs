using Eto.Drawing;
using Eto.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Turns mouse events on items and whitespace into selection changes, drag starts, activation
    /// and context menus.
    /// </summary>
    public class TreeControlMouseHandler<TElement, TItemViewModel> : ITreeControlMouseHandler
    where TElement : class
    where TItemViewModel : ITreeItemViewModel, new()
    {
        /// <summary>
        /// Movement in pixels from the press point before a drag starts.
        /// </summary>
        private const float DRAG_DISTANCE_THRESHOLD = 10;
        private readonly TreeControl<TElement, TItemViewModel> treeControl;
        private readonly ITreeViewModel viewModel;
        /// <summary>
        /// Set on a primary press over an item and cleared on release or when a drag starts; null
        /// means no drag can begin.
        /// </summary>
        private PointF? mouseDownLocation;
        private bool settleSelectionOnMouseUp;

        public TreeControlMouseHandler(TreeControl<TElement, TItemViewModel> treeControl, ITreeViewModel viewModel)
        {
            this.treeControl = treeControl;
            this.viewModel = viewModel;

            // Attach handlers to white spaces of the tree
            treeControl.Handler.WhitespaceMouseDown += (s, e) => OnWhitespaceMouseDown();
            treeControl.Handler.WhitespaceMouseUp += (s, e) => OnWhitespaceMouseUp(e);
        }

        #region Handlers for the TreeItems
        // Entry points for mouse handling from the treeItem

        public void OnTreeItemMouseDoubleClick(MouseEventArgs e)
        {
            if (NoModifier(e))
                treeControl.RaiseActivated();
        }

        public void OnTreeItemMouseMove(MouseEventArgs e)
        {
            if (e.Buttons != MouseButtons.Primary)
            {
                e.Handled = true;
                return;
            }

            // Not dragging if mouseDown call was not on a tree item
            if (mouseDownLocation == null)
            {
                // A move with no recorded press, such as one after the drag already started, never
                // starts a drag.
                e.Handled = true;
                return;
            }

            // Dragging only happens if mouse moves sufficiently from down position.
            if (PointF.Distance((PointF)mouseDownLocation, e.Location) < DRAG_DISTANCE_THRESHOLD)
            {
                e.Handled = true;
                return;
            }

            // The drag is reported at the original press point, not at the current mouse position.
            treeControl.RaiseBeginDragDrop(new MouseEventArgs(e.Buttons, e.Modifiers, (PointF)mouseDownLocation, e.Delta, e.Pressure));

            // This mouse down will resolve in this drag operation, so clear it
            mouseDownLocation = null;

            e.Handled = true;
        }

        public void OnTreeItemMouseLeave(MouseEventArgs e)
        {
            // check if primary button was down
            if (e.Buttons != MouseButtons.Primary)
            {
                e.Handled = true;
                return;
            }

            // not dragging if mouseDown call was not on a tree item
            if (mouseDownLocation == null)
            {
                e.Handled = true;
                return;
            }

            // Leaving the item with the primary button held starts the drag right away, without
            // checking the distance.
            treeControl.RaiseBeginDragDrop(new MouseEventArgs(e.Buttons, e.Modifiers, (PointF) mouseDownLocation, e.Delta, e.Pressure));

            // This mouse down will resolve in this drag operation, so clear it
            mouseDownLocation = null;

            e.Handled = true;
        }

        public void OnTreeItemMouseDown(MouseEventArgs e)
        {
            var itemUnderMouse = ItemUnderMouse(e);

            // Hack: Give treeControl focus on right click (or user can't copy-paste with right-click without giving focus first)
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                treeControl.Focus();

            // right clicking
            if (e.Buttons == MouseButtons.Alternate)
            {
                // A right click on an unselected item without modifiers replaces the selection; a
                // click on an already selected item keeps it, so the menu acts on all selected
                // items.
                if (!viewModel.AllowMultipleSelection || (NoModifier(e) && !treeControl.SelectedItems.Contains(itemUnderMouse)))
                    treeControl.SelectedItem = itemUnderMouse;
                else
                    TryApplyMultiSelection(e, itemUnderMouse);
                return;
            }

            // left clicking
            if (e.Buttons == MouseButtons.Primary)
            {
                mouseDownLocation = e.Location;
                settleSelectionOnMouseUp = treeControl.SelectedItems.Contains(itemUnderMouse);

                // setting the selection on mouseDown instead of mouseUp for the correct dragging behaviour.

                // If A and B are selected, and you want to drag A (mouseDown on A)
                // this mouseDown event will remove the selection of B
                // and will result in dragging just A
                if (!treeControl.SelectedItems.Contains(itemUnderMouse))
                {
                    if (NoModifier(e) || !viewModel.AllowMultipleSelection)
                        treeControl.SelectedItem = itemUnderMouse;
                    else
                        TryApplyMultiSelection(e, itemUnderMouse);
                }
            }
        }

        public void OnTreeItemMouseUp(MouseEventArgs e)
        {
            // A press on an already selected item that did not start a drag settles the selection here
            if (e.Buttons == MouseButtons.Primary && mouseDownLocation != null && settleSelectionOnMouseUp)
            {
                var itemUnderMouse = ItemUnderMouse(e);
                if (NoModifier(e) || !viewModel.AllowMultipleSelection)
                    treeControl.SelectedItem = itemUnderMouse;
                else
                    TryApplyMultiSelection(e, itemUnderMouse);
            }
            settleSelectionOnMouseUp = false;

            // make sure that the mouseDownLocation is cleared
            mouseDownLocation = null;

            // right clicking
            if (e.Buttons == MouseButtons.Alternate)
                treeControl.ShowContextMenu();
        }

        #endregion Handlers for the TreeItems

        #region Handlers for whitespace
        // Entry points for mouse handling for when the click is on a white space in the tree

        private void OnWhitespaceMouseDown() => treeControl.ClearSelection();
        private void OnWhitespaceMouseUp(MouseEventArgs e)
        {
            if (e.Buttons == MouseButtons.Alternate)
                treeControl.ShowContextMenu();
        }

        #endregion Handlers whitespace

        #region TreeItems selection handling

        private void TryApplyMultiSelection(MouseEventArgs e, ITreeItemViewModel itemUnderMouse)
        {
            if (!viewModel.IsMultiSelectable(itemUnderMouse))
                return;

            //Toggle multi selection
            if (CtrlModifier(e))
            {
                ToggleMultiSelection(itemUnderMouse);
            }
            //Expand or contract multi selection
            else if (ShiftModifier(e))
            {
                ExpandSelectionRange(itemUnderMouse);
            }
        }

        private void ToggleMultiSelection(ITreeItemViewModel item)
        {
            var selectedRowIndexes = treeControl.SelectedRows.ToList();
            // The first matching row is used; when the item has no row, FirstOrDefault gives 0.
            var itemRowIndex = treeControl.GetRowIndexes(new[] { item }).FirstOrDefault();

            if (selectedRowIndexes.Contains(itemRowIndex))
                selectedRowIndexes.Remove(itemRowIndex);
            else
                selectedRowIndexes.Add(itemRowIndex);

            treeControl.SelectedRows = selectedRowIndexes;
        }

        private void ExpandSelectionRange(ITreeItemViewModel itemUnderMouse)
        {
            var itemRowIndex = treeControl.GetRowIndexes(new[] {itemUnderMouse}).FirstOrDefault();
            var lastSelectedRowIndex = treeControl.SelectedRow;

            IEnumerable<int> rowsToSelect;

            // Selects the inclusive range between the anchor row and the clicked row in either
            // direction; for example, anchor 5 and click 2 gives rows 2 to 5.
            if (lastSelectedRowIndex != -1)
                rowsToSelect = lastSelectedRowIndex > itemRowIndex
                    ? Enumerable.Range(itemRowIndex, lastSelectedRowIndex - itemRowIndex + 1)
                    : Enumerable.Range(lastSelectedRowIndex, itemRowIndex - lastSelectedRowIndex + 1);
            else
                rowsToSelect = new List<int> { itemRowIndex };

            treeControl.SelectedRows = rowsToSelect;
        }

        #endregion TreeItems selection handling

        #region Helper Methods

        // list of all the helper methods, used a lot for context sensitivity.
        public PointF TransformEventLocation(object sender, MouseEventArgs e)
        {
            var windowLocation = ((Control)sender).PointToScreen(e.Location);
            return treeControl.PointFromScreen(windowLocation);
        }

        /// <summary>
        /// Requires the platform's common modifier on its own, so a combination with Shift counts
        /// as no modifier.
        /// </summary>
        private static bool CtrlModifier(MouseEventArgs e) =>
            e.Modifiers == Application.Instance.CommonModifier;

        private static bool ShiftModifier(MouseEventArgs e) =>
            e.Modifiers == Keys.Shift;

        private static bool NoModifier(MouseEventArgs e) =>
            !CtrlModifier(e) && !ShiftModifier(e);

        /// <summary>
        /// Null when the cell at the point has no item view model, for example below the last row.
        /// </summary>
        private ITreeItemViewModel ItemUnderMouse(MouseEventArgs e) =>
            treeControl.GetCellAt(e.Location).Item as ITreeItemViewModel;
        #endregion Helper Methods
    }
}
