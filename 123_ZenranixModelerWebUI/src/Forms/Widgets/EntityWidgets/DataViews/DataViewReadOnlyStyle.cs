/*
 * The two read-only display styles of a data view: Control or Text.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews
{
	public enum DataViewReadOnlyStyle
	{
		Control,
		Text
	}
}
