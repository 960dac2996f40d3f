/*
 * Scroll behavior: PerRegion (default value) or FullWidget.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public enum ScrollBehavior
	{
		PerRegion,
		FullWidget
	}
}
