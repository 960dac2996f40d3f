using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	/// The main menu's contents: the fixed top-level menus its items name and those of every
	/// ITopLevelMenuItemsProvider, in position
	/// order, the items of every IMenuItemsProvider, and the items registered later (tool windows,
	/// extensions).
	/// </summary>
	[Service]
	internal class MainMenuViewModel : IMainMenuViewModel
	{
		private readonly IEnumerable<IMenuItemsProvider> menuItemsProviders;
		private readonly IEnumerable<ITopLevelMenuItemsProvider> topLevelMenuItemsProviders;
		private readonly List<IMenuItemViewModel> registeredMenuItems = new List<IMenuItemViewModel>();
		private List<(string title, string description, int position)> providedTopLevelMenuItems = new List<(string title, string description, int position)>();

		public MainMenuViewModel(IEnumerable<IMenuItemsProvider> menuItemsProviders, IEnumerable<ITopLevelMenuItemsProvider> topLevelMenuItemsProviders)
		{
			this.menuItemsProviders = menuItemsProviders;
			this.topLevelMenuItemsProviders = topLevelMenuItemsProviders;
		}

		public IList<IMenuItemViewModel> MenuItems { get; } = new List<IMenuItemViewModel>();

		public IList<(string title, string description, int position)> TopLevelMenuItems { get; } = new List<(string title, string description, int position)>();

		public event Action MenuItemsChanged;

		public void Init()
		{
			MenuItems.Clear();
			foreach (var menuItem in menuItemsProviders.SelectMany(p => p.GetMenuItems()).Concat(registeredMenuItems))
				MenuItems.Add(menuItem);

			// The providers' menus (extensions) register their items while they are asked.
			providedTopLevelMenuItems = topLevelMenuItemsProviders.SelectMany(p => p.GetTopLevelMenuItems()).ToList();
			UpdateTopLevelMenuItems();
		}

		private void UpdateTopLevelMenuItems()
		{
			// The fixed menus (File, Edit, View, ...) that the items name, in the enum's order, with
			// the providers' menus among them by position.
			var fixedTopLevelMenuItems = Enum.GetValues(typeof(TopLevelMenu)).Cast<TopLevelMenu>()
				.Where(menu => MenuItems.Any(item => item.MenuId == menu.ToString()))
				.Select(menu => (menu.ToString(), menu.GetLocalizedCaption().LocalizedValue, (int)menu)).ToList();
			TopLevelMenuItems.Clear();
			foreach (var topLevelMenuItem in fixedTopLevelMenuItems.Concat(providedTopLevelMenuItems).OrderBy(m => m.Item3))
				TopLevelMenuItems.Add(topLevelMenuItem);
		}

		/// <summary>
		/// Adds an item to the View menu that shows the tool window.
		/// </summary>
		public void RegisterToolWindow(IToolWindowViewModel toolWindowViewModel, int menuItemPosition, string menuItemTitle, Func<IEnumerable<IMenuItemViewModel>> getExtraMenuItems)
		{
			var menuItem = new MenuItemViewModel(TopLevelMenu.View, menuItemPosition, menuItemTitle,
				() => toolWindowViewModel.IsVisible = true, getExtraMenuItems());
			toolWindowViewModel.MenuItemViewModel = menuItem;
			RegisterMenuItemViewModels(new[] { menuItem });
		}

		public void RegisterMenuItemViewModels(IEnumerable<IMenuItemViewModel> viewModels)
		{
			var newMenuItems = viewModels.ToList();
			registeredMenuItems.AddRange(newMenuItems);
			foreach (var menuItem in newMenuItems)
				MenuItems.Add(menuItem);
			OnMenuItemsChanged();
		}

		public void UnregisterMenuItemViewModels(IEnumerable<IMenuItemViewModel> viewModels)
		{
			foreach (var menuItem in viewModels.ToList())
			{
				registeredMenuItems.Remove(menuItem);
				MenuItems.Remove(menuItem);
			}
			OnMenuItemsChanged();
		}

		/// <summary>
		/// The fixed menus shown are those that have items now.
		/// </summary>
		private void OnMenuItemsChanged()
		{
			UpdateTopLevelMenuItems();
			MenuItemsChanged?.Invoke();
		}
	}
}
