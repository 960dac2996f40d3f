/*
 * Provides the view for the data grid's export-to-Excel control bar button; its constructor only
 * forwards the container bar and element to the base.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel
{
  internal class DataGridExportToExcelButtonView : GridControlBarButtonView<DataGridExportToExcelButton>
  {
    public DataGridExportToExcelButtonView(GridControlBarView container, DataGridExportToExcelButton element) : base(container, element)
    {
    }
  }
}
