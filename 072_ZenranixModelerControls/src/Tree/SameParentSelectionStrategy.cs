/*
 * A multi-selection policy that lets an item join the selection only when it has the same parent
 * as the items already selected.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;
    using System.Linq;

    public class SameParentSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => true;

        public virtual bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            if (selectingItem == null)
            {
                return false;
            }

            if (currentlySelectedItems == null || !currentlySelectedItems.Any())
            {
                return true;
            }

            if (currentlySelectedItems.Any(item => item == null))
            {
                return false;
            }

            // Comparing with the first item's parent is enough when every earlier item was
            // admitted by this same rule.
            return selectingItem.Parent == currentlySelectedItems.First().Parent;
        }
    }
}
