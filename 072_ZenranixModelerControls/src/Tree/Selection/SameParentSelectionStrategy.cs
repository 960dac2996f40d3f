/*
 * Allows multiple selection only among siblings: an item may join the selection when its parent
 * equals the first selected item's parent.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree.Selection
{
    public class SameParentSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => true;

        public virtual bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            if (selectingItem == null)
            {
                return false;
            }

            // A null or empty selection accepts any non-null item.
            if (currentlySelectedItems == null || !currentlySelectedItems.Any())
            {
                return true;
            }

            if (currentlySelectedItems.Any(item => item == null))
            {
                return false;
            }

            // Only the first selected item's parent is compared; the other selected items are not
            // checked.
            ITreeGridItem selectionParent = currentlySelectedItems.First().Parent;
            return selectionParent == selectingItem.Parent;
        }
    }
}
