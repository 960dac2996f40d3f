/*
 * Holds a named, immutable group of widget toolbar items, shown either as a dropdown menu or not.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.Common.WidgetToolbar
{
	public class WidgetToolbarCategory : IToolbarCategory
	{
		public WidgetToolbarCategory(string name, bool isDropdownMenu, IEnumerable<WidgetToolbarItem> items)
		{
			Name = name;
			IsDropdownMenu = isDropdownMenu;
			// ToArray takes a snapshot, so later changes to the source sequence do not show and a
			// lazy query runs only once.
			Items = items.ToArray();
		}

		public string Name { get; private set; }

		public bool IsDropdownMenu { get; private set; }

		public IEnumerable<WidgetToolbarItem> Items { get; private set; }

		IEnumerable<IToolBarItem> IToolbarCategory.Items
		{
			get { return this.Items; }
		}
	}
}
