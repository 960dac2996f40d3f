using System.Collections.Generic;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
	public interface IMainMenuViewModel
	{
		IList<IMenuItemViewModel> MenuItems { get; }

		/// <summary>
		/// Top level menus as title, description and position tuples, gathered from
		/// ITopLevelMenuItemsProvider implementations.
		/// </summary>
		IList<(string title, string description, int position)> TopLevelMenuItems { get; }

		/// <summary>
		/// Adds a menu item that toggles the tool window at the given position; extra items are
		/// fetched through the callback.
		/// </summary>
		void RegisterToolWindow(IToolWindowViewModel toolWindowViewModel, int menuItemPosition, string menuItemTitle, System.Func<IEnumerable<IMenuItemViewModel>> getExtraMenuItems);
		void Init();
		void RegisterMenuItemViewModels(IEnumerable<IMenuItemViewModel> viewModels);
		void UnregisterMenuItemViewModels(IEnumerable<IMenuItemViewModel> viewModels);

		/// <summary>
		/// Items were registered or unregistered after the menus were gathered (the extensions' menus as they load and unload).
		/// </summary>
		event System.Action MenuItemsChanged;
	}
}
