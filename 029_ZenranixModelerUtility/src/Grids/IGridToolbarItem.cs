using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    /// <summary>
    /// A toolbar entry that is turned into a widget for each grid and updated again whenever the
    /// selection changes.
    /// </summary>
    public interface IGridToolbarItem
    {
        /// <summary>
        /// Create an actual UI widget for the grid's toolbar (Button or Menu).
        /// </summary>
        /// <param name="grid">The grid</param>
        /// <returns>A ToolStripItem that will be put into the toolbar.</returns>
        ToolStripItem CreateToolStripItem(Grid grid);

        /// <summary>
        /// String to display, in the GridMenu format: use '-' for group separation, '_'
        /// to mark mnemonic characters in the caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// We need to know if this button performs an action on the selected rows,
        /// in which case it should be enabled ONLY when there are selected rows,
        /// or if this actually adds something to the UI, not acting on the selected rows,
        /// in which case it of course should be enabled all the time.
        /// </summary>
        bool IsDefaultButton { get; }

        /// <summary>
        /// This button can have a keyboard shortcut. And all these buttons can be displayed
        /// in the menu and in the toolbar.
        /// </summary>
        Keys ShortcutKey { get; }

        /// <summary>
        /// Display text of the shortcut in the context menu.
        /// </summary>
        string ShortcutKeyText { get; }

        // Based on the current selection of the grid, sometimes we need to optionally
        // make changes to the UI element, e.g. make it visible/invisible, change the
        // enabled status and/or the caption. This is done separately just to get rid of
        // possible exceptions thrown in these methods - we don't want to lose the whole
        // button because some object breaks the checker in OnSelectedChanged.

        /// <summary>
        /// Return if the item is to be enabled or not.
        /// </summary>
        /// <param name="selectedObjects">Selected objects.</param>
        /// <returns>The <see cref="Result"/> if the item is enabled or not.</returns>
        Result IsEnabled(List<object> selectedObjects);

        /// <summary>
        /// Return whether the item is invisible or not.
        /// </summary>
        /// <param name="selectedObjects">Selected objects.</param>
        /// <returns>True if the item is visible.</returns>
        bool IsVisible(List<object> selectedObjects);
    }
}
