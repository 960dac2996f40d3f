/*
 * Gives a menu widget access to its menu item collection.
 */
using Zenranix.Modeler.WebUI.Menus;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	public interface IMenuSource
	{
		IMenuItemCollection GetMenuItemCollection();
	}
}
