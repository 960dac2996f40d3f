/*
 * Contract for sources that contribute menu item view models to the menus.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	[RegisterAll]
	public interface IMenuItemsProvider
	{
		IEnumerable<IMenuItemViewModel> GetMenuItems();
	}
}
