using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	/// Order of TopLevelMenus is significant; setting it raises TopLevelMenusChanged.
	/// </summary>
	public interface IMainMenuViewModel
	{
		event EventHandler TopLevelMenusChanged;

		/// <summary>
		///     Gets or sets the collection of top-level menus with their menu items.
		///     The menu order is maintained as it was set.
		///     Each menu type is distinct; adding another menu
		///     with an existing menu type replaces the menu.
		/// </summary>
		IReadOnlyList<ITopLevelMenuViewModel> TopLevelMenus { get; set; }

		/// <summary>
		///     Returns the custom items that should appear in the application menu.
		/// </summary>
		IEnumerable<IMenuItemViewModel> ApplicationMenuItems { get; }

		/// <summary>
		/// Null when the platform supplies its own quit item.
		/// </summary>
		[CanBeNull]
		IMenuItemViewModel QuitMenuItem { get; }

		[CanBeNull]
		IMenuItemViewModel AboutMenuItem { get; }

		void Init();

		/// <summary>
		///		Adds a dynamic menu to the list of menus.
		///		A dynamic menu is a menu that can be added and removed at runtime.
		///		It will appear in between the permanent menus, i.e. the Project, Edit, View, Build, Version Control, Alignment, Window and Help menus.
		///		The menu will be added after the menu of <see cref="menu"/>, if no <see cref="previousMenu"/> is specified.
		/// </summary>
		/// <param name="menu">
		///		The menu to add.
		/// </param>
		/// <param name="previousMenu">
		///		The menu after which to add the menu, or <c>null</c> if the menu should be added after the <see cref="menu"/>.
		///		The function will throw an exception if the menu does not exist.
		/// </param>
		/// <exception cref="InvalidOperationException">
		///		Will throw an exception when it tries to remove a non top level menu.
		///		Will also throw an exception when it tries to remove or add a menu with a menu type that already exists.
		///		Will also throw an exception when it tries to add a menu after a menu that does not exist.
		/// </exception>
		void AddDynamicMenu(TopLevelMenu menu, TopLevelMenu previousMenu);

		/// <summary>
		///		Removes a dynamic menu from the list of menus.<br />
		///		A dynamic menu is a menu that can be added and removed at runtime.<br />
		///		It will appear in between between the permanent menus, i.e. the Project, Edit, View, Build, Version Control, Alignment, Window and Help menus.
		/// </summary>
		/// <param name="menu">
		///		The menu to remove.
		/// </param>
		/// <exception cref="InvalidOperationException">
		///		Will throw an exception when it tries to remove a non top level menu.
		///		Will also throw an exception when it tries to remove or add a menu with a menu type that already exists.
		///		Will also throw an exception when it tries to add a menu after a menu that does not exist.
		/// </exception>
		void RemoveDynamicMenu(TopLevelMenu menu);
	}
}
