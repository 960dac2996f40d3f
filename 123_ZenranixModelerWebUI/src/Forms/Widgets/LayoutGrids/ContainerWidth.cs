/*
 * Layout grid container width: FullWidth (default value) or FixedWidth.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	public enum ContainerWidth
	{
		FullWidth,
		FixedWidth
	}
}
