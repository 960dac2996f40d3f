/*
 * Scroll container layout: Headline (default value) or Sidebar.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public enum LayoutModeType
	{
		Headline,
		Sidebar
	}
}
