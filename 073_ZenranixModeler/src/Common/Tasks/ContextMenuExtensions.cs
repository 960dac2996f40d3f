/*
 * Appends a separator to a menu item list unless the list is empty or already ends with one, so
 * separators never lead the list or double up.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Common.Tasks
{
	public static class ContextMenuExtensions
	{
		public static void EnsureSeparator(this IList<MenuItemModel> menuItems)
		{
			if (!menuItems.Any() || menuItems.Last() is SeparatorMenuItemModel)
			{
				return;
			}

			menuItems.Add(new SeparatorMenuItemModel());
		}
	}
}
