/*
 * Selects the first row once a loaded grid has data, uses full-row selection and has no selection
 * yet. The handler then unsubscribes, so later loads leave the selection alone.
 */
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

public class EtoGridFirstRowSelectionBehavior : IEtoGridBehavior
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
            gridControl.SelectRow(0);
        }
        gridControl.LoadComplete -= OnGridViewLoadComplete;
    }
}
