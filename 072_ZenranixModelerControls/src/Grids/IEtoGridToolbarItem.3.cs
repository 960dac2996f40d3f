/*
 * Contract for grid toolbar entries: each builds an Eto tool item for a grid, decides enablement
 * from the selected objects, and exposes caption, default flag and shortcut.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IEtoGridToolbarItem
    {
        ToolItem CreateToolStripItem<TObj>(Grid<TObj> grid);
        Result IsEnabled(List<object> selectedObjects);
        string Caption { get; }
        bool IsDefaultButton { get; }
        Keys ShortcutKey { get; }
        string ShortcutKeyText { get; }
    }
}
