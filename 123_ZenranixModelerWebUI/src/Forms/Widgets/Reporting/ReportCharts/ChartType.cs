/*
 * Report chart kinds: vertical bars, 3D vertical bars, horizontal bars, lines, area.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts
{
	public enum ChartType
	{
		VerticalBars,
		VerticalBars3D,
		HorizontalBars,
		Lines,
		Area,
	}
}
