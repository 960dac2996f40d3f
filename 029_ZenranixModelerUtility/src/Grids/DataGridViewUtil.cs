/*
 * Moves a DataGridView's row selection one step down or up and scrolls that row into view, and
 * adds an extension that swaps one cell for another in place. Both selection methods read the
 * first selected row, select its neighbour along with the neighbour's first cell, and then set the
 * first displayed scrolling row. On an empty grid they do nothing.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    public static class DataGridViewUtil
    {
        /// <summary>
        /// With no selection it selects row 0. On the last row it keeps the selection and scrolls
        /// to that row again. Example: with five rows and row 2 selected, row 3 is selected and
        /// becomes the top visible row.
        /// </summary>
        public static void SelectNextRow(DataGridView dataGridView)
        {
            if (dataGridView.RowCount > 0)
            {
                var scrollToIndex = 0;
                if (dataGridView.SelectedRows.Count == 0)
                {
                    dataGridView.Rows[0].Selected = true;
                }
                else
                {
                    var selectedRowIndex = dataGridView.SelectedRows[0].Index;
                    if (selectedRowIndex < dataGridView.RowCount - 1)
                    {
                        scrollToIndex = selectedRowIndex + 1;
                        dataGridView.Rows[scrollToIndex].Selected = true;
                        dataGridView.Rows[scrollToIndex].Cells[0].Selected = true;
                    }
                    else
                    {
                        scrollToIndex = selectedRowIndex;  
                    }
                }
                try
                {
                    // The target row becomes the first displayed row, so the selected row is
                    // brought to the top of the view rather than just made visible.
                    dataGridView.FirstDisplayedScrollingRowIndex = scrollToIndex;                    
                }
                catch (System.InvalidOperationException)
                {
                    // Ignore this exception, this is thrown by due to a bug in the control
                }
            }
        }

        public static void SelectPreviousRow(DataGridView dataGridView)
        {
            if (dataGridView.RowCount > 0)
            {
                var scrollToIndex = 0;
                // With no selection it selects the last row. From row 0 the selection stays where
                // it is.
                if (dataGridView.SelectedRows.Count == 0)
                {
                    dataGridView.Rows[dataGridView.RowCount - 1].Selected = true;
                }
                else
                {
                    var selectedRowIndex = dataGridView.SelectedRows[0].Index;
                    if (selectedRowIndex > 0)
                    {
                        scrollToIndex = selectedRowIndex - 1;
                        dataGridView.Rows[scrollToIndex].Selected = true;
                        dataGridView.Rows[scrollToIndex].Cells[0].Selected = true;
                    }
                    // On the first row scrollToIndex stays 0, which the guarded call below sets.
                }
                try
                {
                    dataGridView.FirstDisplayedScrollingRowIndex = scrollToIndex;                    
                }
                catch (System.InvalidOperationException)
                {
                    // Ignore this exception, this is thrown by due to a bug in the control
                }
            }
        }

        /// <summary>
        /// Copies the old cell's value first, then puts the new cell at the old cell's index in the
        /// same row, so oldCell must belong to a row. Returns newCell so the caller can keep
        /// working with the cell now in the grid.
        /// </summary>
        public static DataGridViewCell ReplaceWith(this DataGridViewCell oldCell, DataGridViewCell newCell)
        {
            newCell.Value = oldCell.Value;
            var index = oldCell.OwningRow.Cells.IndexOf(oldCell);
            oldCell.OwningRow.Cells[index] = newCell;
            return newCell;
        }
    }
}
