using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// This service interface is used globally for storing and fetching the IDynamicContextMenu interface implementations.
	/// </summary>
	public interface IDynamicContextMenuProvider
	{		  
		/// <summary>
		/// Returns currentMenus as adjusted for element by the registered IDynamicContextMenu
		/// implementations.
		/// </summary>
		IList<MenuItemModel> GetAllMenusIncludingContextMenus(IStorageObject element, IList<MenuItemModel> currentMenus);
	}
}
