/*
 * Report aggregate functions; there is no None, so Sum is the default.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates
{
	public enum AggregateFunctionEnum
	{
		Sum,
		Average,
		Count,
		Minimum,
		Maximum
	}
}
