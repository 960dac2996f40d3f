/*
 * Supplies menu items for viewing the app, with an event that signals the items were updated.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
	public interface IViewAppMenuItemsProvider
	{
		event Action MenuItemsUpdated;

		IEnumerable<IMenuItemViewModel> GetMenuItems();

		void UpdateUI();
	}
}
