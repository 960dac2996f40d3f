using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	/// Builds the main window's menu bar from the main menu view model, which gathers its items
	/// first; the dialogs that need a menu bar of their own get one over the same items.
	/// </summary>
	[Service]
	internal class MainMenuFactory : IMainMenuFactory, IAppMenuFactory
	{
		private readonly IMainMenuViewModel mainMenuViewModel;

		public MainMenuFactory(IMainMenuViewModel mainMenuViewModel)
		{
			this.mainMenuViewModel = mainMenuViewModel;
		}

		public MainMenu Create()
		{
			mainMenuViewModel.Init();
			return new MainMenu(mainMenuViewModel);
		}

		public MenuBar Create(bool showSignIn) => new MainMenu(mainMenuViewModel);
	}
}
