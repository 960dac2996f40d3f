/*
 * Contract for a toolbar item tied to a grid: it adds itself to the grid and reports enablement
 * and visibility from the selected rows, plus caption, default-button and shortcut data.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids;

public interface IEtoGridToolbarItem<TObj>
{
	void AddToolBarItem(Grid<TObj> grid);

	Result IsEnabled(IList<TObj> selectedObjects);

	bool IsVisible(IList<TObj> selectedObjects);

	ItemViewModel ItemViewModel { get; }
	string Caption { get; }
	bool IsDefaultButton { get; }
	Keys ShortcutKey { get; }
	string ShortcutKeyText { get; }
}
