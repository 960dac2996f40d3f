/*
 * Selection strategy that allows multiple selection and accepts every item, whatever is already
 * selected.
 */
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree.Selection
{
    public class MultipleSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => true;

        public bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            return true;
        }
    }
}
