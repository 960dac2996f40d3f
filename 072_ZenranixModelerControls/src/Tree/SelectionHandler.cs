/*
 * Walks a tree of row view models and sets their Selected flags. It can match rows against a set
 * of domain objects, clear every row, keep only one row selected, or swap one explicit selection
 * for another. The first three visit every descendant.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using MxCollections = System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Tree;

internal static class SelectionHandler {
    public static void SetSelectedElements<TElement>(
        MxCollections.IEnumerable<ITreeItemViewModel> items,
        MxCollections.IReadOnlyCollection<TElement> elements) where TElement : class {
        foreach (ITreeItemViewModel item in items) {
            // A row is selected exactly when its node's object is in the set; every other row in
            // the tree is deselected.
            item.Selected = elements.Contains(item.GetNode<TElement>().Object);
            SetSelectedElements(item.Children, elements);
        }
    }

    public static void ClearSelection(MxCollections.IEnumerable<ITreeItemViewModel> items) {
        foreach (ITreeItemViewModel item in items) {
            item.Selected = false;
            ClearSelection(item.Children);
        }
    }

    public static void SelectFirstLeafItem(
        MxCollections.IEnumerable<ITreeItemViewModel> items,
        ITreeItemViewModel firstLeafItem) {
        foreach (ITreeItemViewModel item in items) {
            // Every row that is not firstLeafItem is deselected, so at most that one row stays
            // selected.
            item.Selected = item == firstLeafItem;
            if (item.Children.Any())
                SelectFirstLeafItem(item.Children, firstLeafItem);
        }
    }

    public static void SetNodeStateSelection([CanBeNull] MxCollections.IEnumerable<ITreeItemViewModel> oldSelection,
        [CanBeNull] MxCollections.IEnumerable<ITreeItemViewModel> newSelection) {
        // Deselecting comes before selecting, so a row found in both sequences ends up selected.
        // Either sequence may be null, and then it is skipped.
        if (oldSelection is not null)
            oldSelection.ForEach(item => item.Selected = false);
        if (newSelection is not null)
            newSelection.ForEach(item => item.Selected = true);
    }
}
