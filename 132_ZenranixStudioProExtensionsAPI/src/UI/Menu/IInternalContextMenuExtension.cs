using System;
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu
{
	/// <summary>
	/// Mechanism that allows Studio Pro extensions to add context menus. The context menu
	/// will be automatically shown based on the type of the selection.
	/// </summary>
	internal interface IInternalContextMenuExtension
	{
		/// <summary>
		/// Gets the type of the structure that this context menu is associated with. 
		/// </summary>
		public Type StructureType { get; }

		/// <summary>
		/// Gets a collection of context menu view models to be shown based on the selected element.
		/// </summary>
		IEnumerable<MenuViewModelBase> GetContextMenusInternal(object element);
	}
}
