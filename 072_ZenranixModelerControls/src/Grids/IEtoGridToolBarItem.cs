/*
 * Describes one grid toolbar item. It attaches itself to a Grid<TObj> and decides its enabled
 * state and visibility from the currently selected objects. It also exposes a caption, a view
 * model, a default-button flag and a shortcut key with its text. IsEnabled returns a Result, while
 * IsVisible returns a plain bool.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IEtoGridToolBarItem<TObj> where TObj : class
    {
        void AddToolBarItem(Grid<TObj> grid);
        Result IsEnabled(IList<TObj> selectedObjects);
        bool IsVisible(IList<TObj> selectedObjects);
        ToolBarItemViewModel ToolBarItemViewModel { get;}
        LocalizableString Caption { get;}
        bool IsDefaultButton { get; }
        Keys ShortcutKey { get;}
        string ShortcutKeyText { get; }
    }
}
