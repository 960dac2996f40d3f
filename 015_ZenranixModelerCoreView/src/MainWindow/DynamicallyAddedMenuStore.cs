/*
 * Describes menu entries that are inserted into top-level menus at given positions. The service
 * returns a fixed set of three Tools menu entries: a separator, a debug windows item and another
 * separator.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public class DynamicallyAddedMenu
    {
        public readonly TopLevelMenu TopMenu;
        /// <summary>
        /// Index within the top-level menu at which the entry is placed.
        /// </summary>
        public readonly int PositionInTopMenu;
        public readonly DynamicallyAddedMenuKind Kind;
        public readonly string Text;

        public DynamicallyAddedMenu(
            TopLevelMenu topMenu,
            int positionInTopMenu,
            DynamicallyAddedMenuKind kind,
            string text)
        {
            TopMenu = topMenu;
            PositionInTopMenu = positionInTopMenu;
            Kind = kind;
            Text = text;
        }

        /// <summary>
        /// Settable after construction. It starts with the Option default until something assigns a
        /// menu item view model.
        /// </summary>
        public Option<IMenuItemViewModel> ViewModel { get; set; }
    }

    [Service]
    internal class DynamicallyAddedMenuStore : IDynamicallyAddedMenuStore
    {
        /// <summary>
        /// The positions 13 to 15 are consecutive, so the debug item sits between its two
        /// separators. A new array is built on every call.
        /// </summary>
        public IEnumerable<DynamicallyAddedMenu> GetMenus() => new[]
        {
            new DynamicallyAddedMenu(TopLevelMenu.Tools, 13, DynamicallyAddedMenuKind.Separator, ""),
                new DynamicallyAddedMenu(TopLevelMenu.Tools, 14, DynamicallyAddedMenuKind.DebugWindows, "Debug &Windows"),
                new DynamicallyAddedMenu(TopLevelMenu.Tools, 15, DynamicallyAddedMenuKind.Separator, "")
        };
    }
}
