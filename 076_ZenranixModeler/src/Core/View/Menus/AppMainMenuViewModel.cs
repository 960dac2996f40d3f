/*
 * Builds the main-menu model for the application window. It gathers items from every provider
 * except the View, Find and Edit item providers and groups them by menu id. It then makes one
 * top-level menu per remaining top-level id. When sign-in is shown, it also exposes the
 * Application menu's items separately and picks out the first quit and about items.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Core.View.Menus
{
	internal class AppMainMenuViewModel : MainMenuViewModelBase
	{
		public AppMainMenuViewModel(IEnumerable<IMenuItemsProvider> menuItemsProviders, ITopLevelMenuItemsProvider topLevelMenuItemsProvider) :
			base(menuItemsProviders, topLevelMenuItemsProvider)
		{
		}

		public bool ShowSignIn { get; init; }

		public override void Init()
		{
			// The type test is exact, so a subclass of an excluded provider still contributes its
			// items.
			var menuItems = menuItemsProviders
				.Where(p => p.GetType() != typeof(ViewMenuItemsProvider)
					&& p.GetType() != typeof(FindMenuItemsProvider)
					&& p.GetType() != typeof(EditMenuItemsProvider))
				.SelectMany(provider => provider.GetMenuItems())
				.ToArray();

			var menuItemsByMenuId = menuItems.ToMultiDictionary(x => x.MenuId);

			// Menus are ordered by the enum's numeric value, not by the order in which the
			// provider lists them.
			TopLevelMenus = FilterTopLevelMenuItems()
				.OrderBy(x => (int)x)
				.Select(x =>
					{
						var menuId = x.ToString();

						return new TopLevelMenuViewModel(
								menuId,
								x.GetLocalizedCaption())
						{
							MenuItems = menuItemsByMenuId[menuId]
						};
					}
				)
				.ToList();

			// ApplicationMenuItems keeps the base class's empty array unless sign-in is shown and
			// some item names the Application menu.
			if (ShowSignIn)
			{
				var appMenus = TopLevelMenu.Application.ToString();
				if (menuItemsByMenuId.ContainsKey(appMenus))
				{
					ApplicationMenuItems = menuItemsByMenuId[appMenus];
				}
			}

			// Either stays null when no item carries the flag.
			QuitMenuItem = menuItems.FirstOrDefault(x => x.IsQuitMenuItem);
			AboutMenuItem = menuItems.FirstOrDefault(x => x.IsAboutMenuItem);
		}

		private IEnumerable<TopLevelMenu> FilterTopLevelMenuItems()
		{
			// List.Remove drops only the first match and ignores ids that are not present, so each
			// line below is harmless for a menu the provider never listed.
			var topLevelMenuIds = topLevelMenuItemsProvider.GetTopLevelMenuItems().ToList();

			topLevelMenuIds.Remove(TopLevelMenu.Help);
			topLevelMenuIds.Remove(TopLevelMenu.Edit);
			topLevelMenuIds.Remove(TopLevelMenu.Find);
			topLevelMenuIds.Remove(TopLevelMenu.File);
			topLevelMenuIds.Remove(TopLevelMenu.Import);
			topLevelMenuIds.Remove(TopLevelMenu.Export);
			topLevelMenuIds.Remove(TopLevelMenu.View);
			topLevelMenuIds.Remove(TopLevelMenu.Velopack);

			return topLevelMenuIds;
		}
	}
}
