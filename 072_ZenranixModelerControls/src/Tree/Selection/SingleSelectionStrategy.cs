/*
 * Selection strategy that disallows multiple selection and rejects every request to add an item to
 * the current selection.
 */
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree.Selection
{
    public class SingleSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => false;

        public bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            return false;
        }
    }
}
