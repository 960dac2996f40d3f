/*
 * Builds a new menu bar on each call. The injected providers feed a fresh view model, which is
 * flagged for sign-in and initialised before MainMenu receives it.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	[Service]
	internal class AppMenuFactory : IAppMenuFactory
	{
		private readonly IEnumerable<IMenuItemsProvider> menuItemsProviders;
		private readonly ITopLevelMenuItemsProvider topLevelMenuItemsProvider;

		public AppMenuFactory(IEnumerable<IMenuItemsProvider> menuItemsProviders, ITopLevelMenuItemsProvider topLevelMenuItemsProvider)
		{
			this.menuItemsProviders = menuItemsProviders;
			this.topLevelMenuItemsProvider = topLevelMenuItemsProvider;
		}

		public MenuBar Create(bool showSignIn)
		{
			var viewModel = new AppMainMenuViewModel(menuItemsProviders, topLevelMenuItemsProvider) { ShowSignIn = showSignIn };
			// Init fills TopLevelMenus and the other menu properties, so it must run before the
			// view model is handed on.
			viewModel.Init();

			return new MainMenu(viewModel);
		}
	}
}
