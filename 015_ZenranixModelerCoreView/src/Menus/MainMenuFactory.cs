using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	/// Builds the main window's menu bar from the main menu view model, which gathers its items
	/// first.
	/// </summary>
	[Service]
	internal class MainMenuFactory : IMainMenuFactory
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
	}
}
