/*
 * Region positions; ScrollContainerView makes add and remove buttons for Top, Bottom, Left and
 * Right.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public enum RegionPosition
	{
		Top,
		Bottom,
		Left,
		Right,
		Center,
		Unknown
	}
}
