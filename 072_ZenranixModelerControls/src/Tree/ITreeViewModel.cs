/*
 * Tree view model that decides multi-selection per item or per row index, expands or collapses an
 * item, and collects context menu items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITreeViewModel
    {
        bool AllowMultipleSelection { get; }

        bool IsMultiSelectable(ITreeItemViewModel item);

        bool IsMultiSelectable(int rowIndex);

        void ExpandCollapse(ITreeItemViewModel item, bool expand);

        IEnumerable<MenuItemModel> CollectContextMenuItems();
    }
}
