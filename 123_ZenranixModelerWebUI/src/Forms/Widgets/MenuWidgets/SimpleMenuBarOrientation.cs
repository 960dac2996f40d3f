/*
 * Simple menu bar direction: Horizontal (default value) or Vertical.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	public enum SimpleMenuBarOrientation
	{
		Horizontal,
		Vertical
	}
}
