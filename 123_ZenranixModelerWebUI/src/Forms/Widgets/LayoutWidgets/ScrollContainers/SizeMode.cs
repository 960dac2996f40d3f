/*
 * Size modes for scroll containers: Auto (default value), Pixels or Percentage.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public enum SizeMode
	{
		Auto,
		Pixels,
		Percentage
	}
}
