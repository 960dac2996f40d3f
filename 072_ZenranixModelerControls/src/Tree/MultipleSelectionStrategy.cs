/*
 * A selection policy that allows multi-selection and accepts every extra item.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;

    public class MultipleSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => true;

        public bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem) => true;
    }
}
