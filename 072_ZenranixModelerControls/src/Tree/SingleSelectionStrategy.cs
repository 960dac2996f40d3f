/*
 * A selection policy that turns multi-selection off and refuses every extra item.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;

    public class SingleSelectionStrategy : ISelectionStrategy
    {
        public bool AllowMultipleSelection => false;

        public bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem) => false;
    }
}
