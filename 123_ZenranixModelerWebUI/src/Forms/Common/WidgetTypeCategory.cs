/*
 * Groups widget types under a named toolbar category, optionally shown as a dropdown menu.
 */
using System.Collections.Generic;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public class WidgetTypeCategory : IToolbarCategory
	{
		private readonly bool isDropdownMenu;
		private readonly string name;

		public WidgetTypeCategory(string name, bool isDropdownMenu, IEnumerable<WidgetType> items)
		{
			this.name = name;
			this.isDropdownMenu = isDropdownMenu;
			// Copying into a new list keeps later changes to the caller's sequence out of the
			// category.
			this.Items = new List<WidgetType>(items);
		}

		public IEnumerable<WidgetType> Items { get; private set; }

		public string Name
		{
			get { return name; }
		}

		public bool IsDropdownMenu
		{
			get { return isDropdownMenu; }
		}

		/// <summary>
		/// Lets the typed WidgetType list serve as the interface's toolbar items.
		/// </summary>
		IEnumerable<IToolBarItem> IToolbarCategory.Items
		{
			get { return Items; }
		}
	}
}
