/*
 * Describes a grid's content: the object list, columns, toolbar items and display flags, plus a
 * callback raised with an object and menu items for context menus.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
	internal interface IGridConfig
	{
		List<object> GetObjects();
		ReadOnlyList<IGridColumn> Columns { get; }
		ReadOnlyList<IGridToolbarItem> ToolbarItems { get; }
		bool UseGrayBackColorForReadOnlyCells { get; }
		bool ShowToolbar { get; }
		void RaiseContextMenuShowing(object obj, List<ToolStripItem> items);
	}
}
