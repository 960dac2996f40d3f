using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// The explorer nodes' source of context menus for an element. No built part hands it an
	/// IDynamicContextMenu, so an element's menus are the ones its node already has.
	/// </summary>
	[Service]
	public class DynamicContextMenuProvider : IDynamicContextMenuProvider
	{
		public IList<MenuItemModel> GetAllMenusIncludingContextMenus(IStorageObject element, IList<MenuItemModel> currentMenus) =>
			new List<MenuItemModel>(currentMenus);
	}
}
