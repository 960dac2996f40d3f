/*
 * Makes a right-click select the row under the pointer, so context actions apply to the row that
 * was clicked.
 */
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

internal class EtoGridRightClickBehavior : IEtoGridBehavior
{
    public void Attach(GridView gridView)
    {
        gridView.MouseDown += GridViewOnMouseDown;
    }

    private static void GridViewOnMouseDown(object sender, MouseEventArgs e)
    {
        if (sender is not GridControl gridControl)
        {
            return;
        }

        if (e.Buttons != MouseButtons.Alternate)
        {
            return;
        }

        var clickedCell = gridControl.GetCellAt(e.Location);

        // Keeps an existing multi-row selection when the click lands inside it.
        if (gridControl.SelectedRows.Contains(clickedCell.RowIndex))
        {
            return;
        }

        gridControl.UnselectAll();
        // A row index of -1 means the click missed every row, so the selection is left empty.
        if (clickedCell.RowIndex > -1 && gridControl.FullRowSelect)
        {
            gridControl.SelectRow(clickedCell.RowIndex);
        }
    }
}
