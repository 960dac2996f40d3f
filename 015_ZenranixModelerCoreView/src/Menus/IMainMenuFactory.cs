/*
 * Creates the main menu.
 */
namespace Zenranix.Modeler.Core.View.Menus
{
	internal interface IMainMenuFactory
	{
		MainMenu Create();
	}
}
