/*
 * Report column formatting: Default, or values shown as month or weekday names.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	public enum ColumnFormat
	{
		Default,
		MonthName,
		WeekdayName
	}
}
