using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Handles key presses on the tree in this order: menu shortcuts, then navigation, then expand
    /// or collapse.
    /// </summary>
    internal class TreeControlKeyboardHandler
    {
        private readonly ITreeControl treeControl;
        private readonly ITreeViewModel viewModel;
        private readonly IKeysPressedProvider keysPressedProvider;

        public TreeControlKeyboardHandler(ITreeControl treeControl, ITreeViewModel viewModel, IKeysPressedProvider keysPressedProvider)
        {
            this.treeControl = treeControl;
            this.viewModel = viewModel;
            this.keysPressedProvider = keysPressedProvider;
            // Subscribes in the constructor and never unsubscribes, so the handler lives as long
            // as the control.
            treeControl.KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // If in edit mode, don't do any key handling
            if (treeControl.Handler.IsEditing || e.KeyData == Keys.None)
                return;

            // Swallow the common modifier combined with A
            if (keysPressedProvider.CommonModifierPressed && e.Key == Keys.A)
            {
                // Marked handled so that the common modifier with A never reaches the grid.
                e.Handled = true;
                return;
            }

            // Execute the module item shortcuts
            TryExecuteShortcut(treeControl.GetAllMenuItems(), e);
            if (e.Handled) return;

            // try navigation
            TryNavigation(e);
            if (e.Handled) return;

            // retry expand/collapse after navigation
            TryExpandCollapse(sender, e);
        }
        
        public static void TryExecuteShortcut(IEnumerable<MenuItem> menuItems, KeyEventArgs e)
        {
            // Execute the menu item shortcuts
            var item = menuItems.FirstOrDefault(item => (item.Command as Command)?.Shortcut == e.KeyData);
            // No matching shortcut, or a command that cannot run, leaves the event unhandled for
            // the later steps.
            if (item == null || !item.Command.CanExecute(item.CommandParameter)) return;

            item.Command.Execute(item.CommandParameter);
            e.Handled = true;
        }

        public void TryNavigation(KeyEventArgs e)
        {
            if (e.Key == Keys.Left)
            {
                // Left uses only the first selected item, and only when it is a TreeItemViewModel.
                if (treeControl.SelectedItems.FirstOrDefault() is not TreeItemViewModel selectedItem)
                    return;

                // Figure out if we're in a top-most node, if so we can't navigate up further
                var isTopMost = selectedItem.Parent == null;

                // Check if we're in an expanded node, if we are, we don't have to navigate to the left
                var isExpanded = selectedItem.Children.Any() && selectedItem.Expanded;

                // A collapsed or childless non-root item moves to its parent; an expanded item
                // falls through so TryExpandCollapse collapses it.
                if (!isTopMost && !isExpanded)
                {
                    // Navigate to the parent of the current selected item
                    var rowIndex = treeControl.GetRowIndexes(new[] { selectedItem.Parent }).Single();
                    SelectRow(rowIndex);
                    e.Handled = true;
                }
            }
            else if (e.Key == Keys.Right)
            {
                // Select first child event if current item does not have children

                if (treeControl.SelectedItems.Count() != 1
                    || treeControl.SelectedItem.Expandable == false
                    || treeControl.SelectedItem.Expanded == false)
                    return;
                // The cast throws if the single selected item is not a TreeItemViewModel.
                var selectedItem = (TreeItemViewModel) treeControl.SelectedItem;
                var children = selectedItem.Children;
                if (!children.Any())
                    return;

                // Navigate to the first child of the current selected item
                var rowIndex = treeControl.GetRowIndexes(new[] {children.First()}).Single();
                SelectRow(rowIndex);
                e.Handled = true;
            }
            else if ((e.Key == Keys.Up || e.Key == Keys.Down) && !e.Control)
            {
                if (e.Key == Keys.Up)
                    SelectPreviousItem(e.Shift);
                else if (e.Key == Keys.Down)
                    SelectNextItem(e.Shift);

                e.Handled = true;
            }
        }

        public void TryExpandCollapse(object sender, KeyEventArgs e)
        {
            if (e.Key == Keys.Left || e.Key == Keys.Right)
            {
                // Check if the selected item can expand or collapse
                if (treeControl.SelectedItems.Count() == 1 && treeControl.SelectedItem.Expandable)
                {
                    // Expand or Collapse the item
                    viewModel.ExpandCollapse((ITreeItemViewModel) treeControl.SelectedItem, e.Key == Keys.Right);
                    treeControl.ReloadItem(treeControl.SelectedItem);

                    // Focus in Eto starts on the TreeView, so we need to set the focus back to the correct widget again
                    ((Control) sender).Focus();
                }
                // Left and Right are always marked handled here, even when nothing could expand or
                // collapse.
                e.Handled = true;
            }
        }

        public void SelectPreviousItem(bool extendSelection)
        {
            if (treeControl.IsFirstRowSelected())
                return;

            var selectedIndex = treeControl.GetFirstSelectedRowIndex();
            // With no selection, Up starts from the last row.
            var rowIndexToSelect = selectedIndex == -1 ? treeControl.GetLastRowIndex() : selectedIndex - 1;

            SelectRow(rowIndexToSelect, extendSelection);
        }

        public void SelectNextItem(bool extendSelection)
        {
            if (treeControl.IsLastRowSelected())
                return;

            var selectedIndex = treeControl.GetLastSelectedRowIndex();
            // With no selection, Down starts from row 0.
            var rowIndexToSelect = selectedIndex == -1 ? 0 : selectedIndex + 1;

            SelectRow(rowIndexToSelect, extendSelection);
        }

        private void SelectRow(int rowIndexToSelect, bool extendSelection = false)
        {
            // Indexes outside 0 to the last row are ignored, so no selection change happens at the
            // ends.
            if (rowIndexToSelect < 0 || rowIndexToSelect > treeControl.GetLastRowIndex())
                return;

            if (extendSelection)
            {
                // When extending, a row the view model refuses for multi-selection leaves the
                // selection unchanged.
                if (!viewModel.IsMultiSelectable(rowIndexToSelect))
                    return;
            }
            else
                treeControl.ClearSelection();

            treeControl.SelectRow(rowIndexToSelect);
            // Scrolls so the newly selected row is visible.
            treeControl.ScrollToSelection();
        }
    }
}
