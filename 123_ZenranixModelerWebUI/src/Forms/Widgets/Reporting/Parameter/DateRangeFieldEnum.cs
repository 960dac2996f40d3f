/*
 * Fields a date range report parameter can use: Year, Month, Week, Period or Quarter.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
	public enum DateRangeFieldEnum
	{
		Year,
		Month,
		Week,
		Period,
		Quarter
	}
}
