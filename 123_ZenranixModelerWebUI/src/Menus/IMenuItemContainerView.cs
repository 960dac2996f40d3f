/*
 * Gives a view the menu item container it displays.
 */
namespace Zenranix.Modeler.WebUI.Menus
{
	internal interface IMenuItemContainerView
	{
		IMenuItemContainer Element { get; }
	}
}
