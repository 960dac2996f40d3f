/*
 * Toolbar item that adds only a separator to a grid toolbar. It is always enabled and visible,
 * with no caption, no default-button role and no shortcut. The two shortcut members are public,
 * while the rest are implemented explicitly.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
public class GridToolSeparator : IGridToolbarItem
{
    ToolStripItem IGridToolbarItem.CreateToolStripItem(Grid grid)
    {
      return new ToolStripSeparator();
    }
    Result IGridToolbarItem.IsEnabled(List<object> selectedObjects)
    {
      return Result.Success();
    }
    bool IGridToolbarItem.IsVisible(List<object> selectedObjects)
    {
      return true;
    }
    string IGridToolbarItem.Caption => string.Empty;
    bool IGridToolbarItem.IsDefaultButton => false;
    public Keys ShortcutKey => Keys.None;
    public string ShortcutKeyText => string.Empty;
}
}
