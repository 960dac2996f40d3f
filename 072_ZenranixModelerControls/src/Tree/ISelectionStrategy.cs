/*
 * Decides whether multiple tree items may be selected, and whether a further item may join the
 * items already selected.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ISelectionStrategy
    {
        bool AllowMultipleSelection { get; }
        bool CanMultiSelect(
            IReadOnlyList<ITreeItemViewModel> currentlySelectedItems,
            ITreeItemViewModel selectingItem
        );
    }
}
