/*
 * Adds a separator to a grid's toolbar, leaving it to the toolbar to decide whether one is needed,
 * and reports itself as always enabled and visible with no caption, shortcut or default-button
 * role.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids;

public class EtoGridToolSeparator<TObj> : IEtoGridToolBarItem<TObj> where TObj : class
{
    public void AddToolBarItem(Grid<TObj> grid)
    {
        grid.ToolBar?.AddSeparatorIfNecessary();
    }

    public Result IsEnabled(IList<TObj> selectedObjects) => Result.Success();

    public bool IsVisible(IList<TObj> selectedObjects) => true;

    /// <summary>
    /// No view model is kept for the separator; this returns null.
    /// </summary>
    public ToolBarItemViewModel ToolBarItemViewModel => null!;
    public Keys ShortcutKey => Keys.None;
    public string ShortcutKeyText => "";
    public LocalizableString Caption => LocalizableString.Empty;
    public bool IsDefaultButton => false;
}
