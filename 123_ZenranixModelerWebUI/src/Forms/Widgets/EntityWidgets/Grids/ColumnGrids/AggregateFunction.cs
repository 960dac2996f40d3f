/*
 * Aggregate choices for grid columns; None comes first, so default(AggregateFunction) is None.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	public enum AggregateFunction
	{
		None,
		Average,
		Maximum,
		Minimum,
		Sum,
		Count
	}
}
