/*
 * Holds the shared state of a main-menu model: the top-level menus, the separately listed
 * application items and the quit and about items. A subclass fills these in Init. Every assignment
 * to TopLevelMenus copies the list and raises TopLevelMenusChanged. The add and remove methods
 * edit the list in place and then reassign it to trigger that notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	public abstract class MainMenuViewModelBase : ViewModel, IMainMenuViewModel
	{
		protected readonly IEnumerable<IMenuItemsProvider> menuItemsProviders;
		protected readonly ITopLevelMenuItemsProvider topLevelMenuItemsProvider;

		private List<ITopLevelMenuViewModel> topLevelMenus;
		private IEnumerable<IMenuItemViewModel> applicationMenuItems;

		public abstract void Init();

		protected MainMenuViewModelBase(IEnumerable<IMenuItemsProvider> menuItemsProviders, ITopLevelMenuItemsProvider topLevelMenuItemsProvider)
		{
			this.menuItemsProviders = menuItemsProviders;
			this.topLevelMenuItemsProvider = topLevelMenuItemsProvider;

			topLevelMenus = new List<ITopLevelMenuViewModel>();
			applicationMenuItems = Array.Empty<IMenuItemViewModel>();
		}

		public event EventHandler TopLevelMenusChanged;

		public IEnumerable<IMenuItemViewModel> ApplicationMenuItems
		{
			// Items are stored as given and sorted by Position on every read.
			get { return applicationMenuItems.OrderBy(i => i.Position); }
			protected set { applicationMenuItems = value; }
		}

		public IMenuItemViewModel QuitMenuItem { get; protected set; }

		public IMenuItemViewModel AboutMenuItem { get; protected set; }

		public IReadOnlyList<ITopLevelMenuViewModel> TopLevelMenus
		{
			get { return topLevelMenus; }
			set
			{
				// The list is copied, so later changes to the caller's collection do not reach the
				// menu, and any caller may reassign it.
				topLevelMenus = value.ToList();
				TopLevelMenusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void RemoveDynamicMenu(TopLevelMenu menu)
		{
			// Only menus listed as dynamic by the provider may be removed; any other menu throws.
			if (!topLevelMenuItemsProvider.DynamicTopLevelMenus.Contains(menu))
			{
				throw new InvalidOperationException($"The menu {menu} cannot be removed or added.");
			}

			// SingleOrDefault throws if two menus share the id, and a missing menu leaves the list
			// unchanged with no event.
			var foundTopLevelMenu = topLevelMenus.SingleOrDefault(m => m.MenuId == menu.ToString());
			if (foundTopLevelMenu != null)
			{
				topLevelMenus.Remove(foundTopLevelMenu);
				// Reassigning the same list copies it and raises TopLevelMenusChanged.
				TopLevelMenus = topLevelMenus;
			}
		}

		/// <summary>
		/// Inserts the menu right after previousMenu with no items; if a menu with that id is
		/// already present, nothing happens. Unlike removal, this method does not check the
		/// dynamic-menu list.
		/// </summary>
		public void AddDynamicMenu(TopLevelMenu menu, TopLevelMenu previousMenu)
		{
			var menuId = menu.ToString();

			var foundTopLevelMenu = topLevelMenus.SingleOrDefault(m => m.MenuId == menuId);
			var foundPreviousTopLevelMenuIndex = topLevelMenus.IndexOf(m => m.MenuId == previousMenu.ToString());

			if (foundTopLevelMenu == null)
			{
				topLevelMenus.Insert(foundPreviousTopLevelMenuIndex + 1,
					new TopLevelMenuViewModel(menuId, menu.GetLocalizedCaption()));
				TopLevelMenus = topLevelMenus;
			}
		}
	}
}
