/*
 * Selection rule for the explorer tree. On top of the base same-parent check, multi-selection
 * requires every selected item and the new one to be draggable named-document nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ProjectExplorerSelectionStrategy<TElement> : SameParentSelectionStrategy where TElement : class

    {
        public override bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            if (!base.CanMultiSelect(currentlySelectedItems, selectingItem))
            {
                return false;
            }

            // && binds tighter than ||, so a null current selection allows the new item without
            // checking it, and otherwise all items plus the new one must pass CanSelectItem.
            return currentlySelectedItems == null || currentlySelectedItems.All(CanSelectItem) && CanSelectItem(selectingItem);
        }

        private static bool CanSelectItem(ITreeItemViewModel item) => item.GetNode<TElement>() is INamedDocumentNode node && node.IsDraggable; // Folders, modules can have CanDelete = false, but are still selectable
    }
}
