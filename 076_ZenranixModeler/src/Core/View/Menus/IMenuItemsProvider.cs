using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	///     Enables certain services to provide menu items that the core app doesn't know about.
	///     For instance, this is used by maia to provide a menu item to toggle the workspace,
	///     and also by various connectors to provide certain menu items. 
	/// </summary>
	[RegisterAll]
	public interface IMenuItemsProvider
	{
		/// <summary>
		///     Gets menu items that are provided by a connector or other anonymous service.
		/// </summary>
		/// <returns>Menu items.</returns>
		IEnumerable<IMenuItemViewModel> GetMenuItems();
	}
}
