using Zenranix.Modeler.Controls.Menus;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// Use this interface for adding custom handling for enabling menu items. 
	/// </summary>
	public interface IDynamicContextMenu
	{
		/// <summary>
		/// Update existing static menus for one or more objects.
		/// </summary>
		IList<MenuItemModel> GetDynamicContextMenus(IList<MenuItemModel> currentMenus);
	}
}
