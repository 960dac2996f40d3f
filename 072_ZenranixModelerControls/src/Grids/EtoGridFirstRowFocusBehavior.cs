/*
 * Moves focus into the selection when a grid finishes loading with rows, has full-row selection
 * and has nothing selected. The handler then unsubscribes itself, so this runs once per grid.
 */
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

public class EtoGridFirstRowFocusBehavior : IEtoGridBehavior
{
    public void Attach(GridView gridView)
    {
        gridView.LoadComplete += OnGridViewLoadComplete;
    }

    private static void OnGridViewLoadComplete(object sender, System.EventArgs args)
    {
        if (sender is not GridControl gridControl)
        {
            return;
        }

        if (gridControl.DataStore.Any() && gridControl.FullRowSelect && !gridControl.SelectedItems.Any())
        {
            gridControl.SetFocusInnerSelection();
        }
        gridControl.LoadComplete -= OnGridViewLoadComplete;
    }
}
