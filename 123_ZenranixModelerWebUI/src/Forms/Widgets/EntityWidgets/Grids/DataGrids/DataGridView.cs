using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids
{
	/// <summary>
	/// Canvas view of a data grid: its control bar and its columns.
	/// </summary>
	public class DataGridView : ColumnGridView<DataGrid>
	{
		public DataGridView(IFormsContainerView container, DataGrid widget)
			: base(container, widget)
		{
		}
	}
}
