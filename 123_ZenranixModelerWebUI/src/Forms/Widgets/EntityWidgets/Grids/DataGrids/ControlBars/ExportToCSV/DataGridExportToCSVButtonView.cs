/*
 * Provides the view for the data grid's export-to-CSV control bar button, handing its container
 * bar and button element unchanged to the generic button view.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToCSV
{
    internal class DataGridExportToCSVButtonView : GridControlBarButtonView<DataGridExportToCSVButton>
    {
        public DataGridExportToCSVButtonView(GridControlBarView container, DataGridExportToCSVButton element) : base(container, element)
        {
        }
    }
}
