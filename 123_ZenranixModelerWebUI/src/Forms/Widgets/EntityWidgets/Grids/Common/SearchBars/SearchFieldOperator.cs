/*
 * Comparison operators for a search field; Contains is the default value.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	public enum SearchFieldOperator
	{
		Contains,
		StartsWith,
		Greater,
		GreaterOrEqual,
		Equal,
		NotEqual,
		SmallerOrEqual,
		Smaller
	}
}
