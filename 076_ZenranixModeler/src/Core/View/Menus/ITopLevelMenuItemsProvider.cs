using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	/// Supplies both the fixed top-level menus and the dynamic ones that can be inserted between
	/// them.
	/// </summary>
	public interface ITopLevelMenuItemsProvider
	{
		/// <summary>
		///     Returns a collection of top level menus.
		///     These menus are always present, unless setTopLevelMenus is called on the <see cref="IMainMenuViewModel" />.
		/// </summary>
		IEnumerable<TopLevelMenu> GetTopLevelMenuItems();
		
		/// <summary>
		///		Gets the list of dynamic top level menus.
		///		Dynamic top level menus are menus that will be added at positions in the list of menu's,
		///		instead of top of that list or bottom of that list.
		///		These dynamic menus can be added and removed at runtime,
		///		without the need to restart Studio Pro.
		/// </summary>
		IReadOnlyList<TopLevelMenu> DynamicTopLevelMenus { get; }
	}
}
