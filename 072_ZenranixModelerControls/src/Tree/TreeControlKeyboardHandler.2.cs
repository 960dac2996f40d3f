/*
 * Handles key presses on a tree control in a fixed order: menu shortcuts first, then Up and Down
 * row navigation, then Left and Right to expand or collapse. Each stage sets Handled when it acts,
 * and the first stage that reports success stops the rest. Navigation works on row indices of the
 * tree control, and with Shift it extends the selection only when the view model accepts the
 * target row.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    internal class TreeControlKeyboardHandler<TElement> where TElement : class
    {
        private readonly TreeControl<TElement> treeControl;
        private readonly TreeViewModel<TElement> viewModel;

        public TreeControlKeyboardHandler(TreeControl<TElement> treeControl, TreeViewModel<TElement> viewModel)
        {
            this.treeControl = treeControl;
            this.viewModel = viewModel;

            treeControl.KeyDown += (s, e) => OnKeyDown(e);
        }

        private void OnKeyDown(KeyEventArgs e)
        {
            // Keys.None carries no key data, so nothing is dispatched.
            if (e.KeyData == Keys.None)
            {
                return;
            }

            IEnumerable<MenuItem> menuItems = treeControl.GetAllMenuItems();
            if (TryExecuteShortcut(menuItems, e))
            {
                return;
            }

            if (TryNavigation(e))
            {
                return;
            }

            TryExpandCollapse(e);
        }

        internal static bool TryExecuteShortcut(IEnumerable<MenuItem> menuItems, KeyEventArgs e)
        {
            // Only menu items whose command is a Command can match a shortcut; the first matching
            // item wins even if it cannot execute and a later one could.
            var item = menuItems.FirstOrDefault(i => (i.Command as Command)?.Shortcut == e.KeyData);

            // A matching but disabled command leaves the event unhandled, so navigation and expand
            // keys are still tried.
            if (item == null || !item.Command.CanExecute(item.CommandParameter))
            {
                return false;
            }

            item.Command.Execute(item.CommandParameter);
            e.Handled = true;
            return true;
        }

        private bool TryNavigation(KeyEventArgs e)
        {
            // Ctrl+Up and Ctrl+Down are not treated as navigation.
            if (!(e.Key == Keys.Up || e.Key == Keys.Down) || e.Control)
            {
                return false;
            }

            if (e.Key == Keys.Up)
            {
                SelectPreviousItem(e.Shift);
            }
            else if (e.Key == Keys.Down)
            {
                SelectNextItem(e.Shift);
            }

            e.Handled = true;
            return e.Handled;
        }

        private void TryExpandCollapse(KeyEventArgs e)
        {
            if (e.Key == Keys.Left || e.Key == Keys.Right)
            {
                // Acts only when exactly one expandable item is selected: Right expands and Left
                // collapses, then the item is reloaded and focus returns to the tree.
                if (treeControl.SelectedItems.Count() == 1 && treeControl.SelectedItem.Expandable)
                {
                    viewModel.ExpandCollapse(treeControl.SelectedItem, e.Key == Keys.Right);
                    treeControl.ReloadItem(treeControl.SelectedItem);
                    treeControl.Focus();
                }

                // Left and Right are consumed even when nothing was expanded or collapsed.
                e.Handled = true;
            }
        }

        internal void SelectPreviousItem(bool extendSelection)
        {
            if (treeControl.IsFirstRowSelected())
            {
                return;
            }

            int firstselectedrow = treeControl.GetFirstSelectedRow();
            // With no selection (-1), Up jumps to the last row; otherwise it goes to the row above
            // the first selected row, so a first selected row of 5 gives 4.
            int nextrow = firstselectedrow == -1 ? treeControl.GetLastRow() : firstselectedrow - 1;
            SelectRow(nextrow, extendSelection);
        }

        internal void SelectNextItem(bool extendSelection)
        {
            if (treeControl.IsLastRowSelected())
            {
                return;
            }

            int lastselectedrow = treeControl.GetLastSelectedRow();
            // With no selection, Down starts at row 0; otherwise it goes to the row below the last
            // selected row.
            int nextrow = lastselectedrow == -1 ? 0 : lastselectedrow + 1;
            SelectRow(nextrow, extendSelection);
        }

        private void SelectRow(int rowToSelect, bool extendSelection)
        {
            if (extendSelection)
            {
                // A Shift move stops without effect when the view model rejects the row, and the
                // current selection stays unchanged.
                if (!viewModel.IsMultiSelectable(rowToSelect))
                {
                    return;
                }
            }
            else
            {
                // Without Shift, the existing selection is cleared so that the target row replaces
                // it.
                treeControl.ClearSelection();
            }

            treeControl.SelectRow(rowToSelect);
            treeControl.ScrollToSelection();
        }
    }
}
