/*
 * Keeps a full tree of row view models (allItems) in sync with a tree of nodes, and exposes a
 * filtered copy (visibleItems) as Items. Syncing matches items to nodes by equivalence. It removes
 * vanished items, refreshes kept ones, creates new ones, and puts them in node order. It then
 * recurses, except into lazy nodes that are not expanded. Filtering rebuilds visibleItems from
 * allItems. Selection setters walk allItems, while GetSelectedItems walks visibleItems.
 */
using Zenranix.Common;
using MxCollections = System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Tree;

internal class TreeItemHandler<TElement, TItemViewModel>
    where TElement : class
    where TItemViewModel : ITreeItemViewModel, new() {

    public bool LazyLoadChildren([NotNull] ITreeItemViewModel item) {
        // Nothing to load for eager items, or for lazy items that already have children.
        if (!item.IsLazy || item.Children.Any())
            return false;

        var node = item.GetNode<TElement>();
        // The result reports whether the node has children, with lazy loading allowed.
        if (!node.HasChildren(loadLazyChildren: true))
            return false;

        return true;
    }

    public void SyncItemsWithNodes([CanBeNull] MxCollections.IEnumerable<INode<TElement>> newNodes) {
        IList<INode<TElement>> newNodesList = newNodes?.ToList();
        // Null or empty input drops the whole tree, disposing the items that are disposable.
        // visibleItems is rebuilt separately by FilterItems.
        if (newNodesList == null || !newNodesList.Any()) {
            foreach (var child in allItems.OfType<IDisposable>().ToList()) {
                child.Dispose();
            }

            allItems.Clear();
            return;
        }

        DoSyncItemsWithNewNodes(allItems, newNodesList, rootNodes: true);
    }

    private void DoSyncItemsWithNewNodes(
        [NotNull] TreeItemCollection existingItems,
        [NotNull] IList<INode<TElement>> newNodes,
        bool rootNodes) {
        // remove deleted items
        var toRemove = existingItems
            .Where(item => newNodes.All(node => !node.IsEquivalent(item.GetNode<TElement>())))
            .ToList();

        foreach (var node in toRemove) {
            (node as IDisposable)?.Dispose();
            existingItems.Remove(node);
        }

        // update existing items and add new items
        List<INode<TElement>> nodesCopy = newNodes.ToList();
        foreach (var existingItem in existingItems) {
            // First cannot fail here, because every item without an equivalent node was removed
            // above. The item is rebound to the new node instance, which lets the sort below find
            // it with IndexOf.
            var uiNode = nodesCopy.First(existingItem.GetNode<TElement>().IsEquivalent);
            existingItem.Node = uiNode;
            existingItem.IsRootItem = rootNodes;
            existingItem.ExpandCollapseOnActivate = uiNode.ExpandCollapseOnActivate;
            existingItem.Init((INode<object>)uiNode);
            // An expanded lazy row has its children loaded now, so the recursion below has them to
            // sync.
            if (existingItem.UserExpanded && uiNode.IsLazy) {
                uiNode.GetChildNodes();
            }
        }

        // All re-reads existingItems for each node, so a second node equivalent to one just added
        // gets no duplicate item.
        foreach (var newNode in nodesCopy
                     .Where(newNode => existingItems.All(existingItem => !existingItem.GetNode<TElement>().IsEquivalent(newNode)))) {
            var newItem = new TItemViewModel();
            if (newNode.IsLazy) {
                newItem.MakeLazy(() => newNode.HasChildren(false));
            }

            newItem.Node = newNode;
            newItem.IsRootItem = rootNodes;
            newItem.ExpandCollapseOnActivate = newNode.ExpandCollapseOnActivate;
            newItem.Init((INode<object>)newNode);

            // A lazy row loads its children before being marked expanded.
            if (newNode.InitiallyExpanded) {
                if (newNode.IsLazy) {
                    LazyLoadChildren(newItem);
                }

                newItem.UserExpanded = true;
            }

            existingItems.Add(newItem);
        }

        // sort all items according to the given tree model (needed to keep tree items in sync)
        existingItems.Sort(new TreeGridItemByNodeCollectionExampleComparer(newNodes));

        // call this method recursively for all nodes that contain children
        foreach (var item in existingItems) {
            var node = item.GetNode<TElement>();
            // Lazy nodes that are not expanded are skipped, so their children are never loaded
            // just to sync.
            if (node.IsLazy && !node.IsExpandedLazyNode())
                continue;
            // Assumes every item is a TreeItemViewModel, since AllChildren is only reached through
            // that cast.
            DoSyncItemsWithNewNodes(((TreeItemViewModel)item).AllChildren, node.GetChildNodes(), false);
        }
    }

    private class TreeGridItemByNodeCollectionExampleComparer : MxCollections.IComparer<ITreeItemViewModel> {
        private readonly MxCollections.IList<INode<TElement>> exampleCollection;

        public TreeGridItemByNodeCollectionExampleComparer(MxCollections.IList<INode<TElement>> exampleCollection)
            => this.exampleCollection = exampleCollection;

        public int Compare(ITreeItemViewModel x, ITreeItemViewModel y) {
            // Orders items by their node's position in the given node list, using plain IndexOf
            // rather than equivalence. For nodes [A, B, C] and items [C, A, B], the result is [A,
            // B, C]. An item whose node is not in the list gets -1 and sorts first.
            int exampleIndexX = exampleCollection.IndexOf(x?.GetNode<TElement>());
            int exampleIndexY = exampleCollection.IndexOf(y?.GetNode<TElement>());
            return exampleIndexX.CompareTo(exampleIndexY);
        }
    }

    public IEnumerable<ITreeItemViewModel> GetSelectedItems() => RecursiveGetSelectedItems(visibleItems);

    internal static IEnumerable<ITreeItemViewModel> RecursiveGetSelectedItems(IEnumerable<ITreeItemViewModel> items) {
        // Pre-order walk: a parent comes before its children, and children are searched even when
        // the parent is not selected.
        foreach (ITreeItemViewModel item in items) {
            if (item.Selected) {
                yield return item;
            }

            var selectedChildren = RecursiveGetSelectedItems(item.Children);
            foreach (var child in selectedChildren) {
                yield return child;
            }
        }
    }

    public void OnFilterTextChanged(string filterText) {
        // visibleItems must be rebuilt before the filtering handler is called, because that
        // handler receives the filtered rows.
        FilterItems(filterText);
        FilteringHandler.OnFilterTextChanged(visibleItems, filterText);
    }

    public void FilterItems(string filterText) {
        visibleItems.Clear();
        visibleItems.AddRange(FilteringHandler.FilterItems(allItems, filterText));
    }

    private readonly TreeItemCollection allItems = new();
    private readonly TreeItemCollection visibleItems = new();

    public TreeItemCollection Items => visibleItems;

    public void SetSelectedElements(MxCollections.IReadOnlyCollection<TElement> elements) {
        SelectionHandler.SetSelectedElements(allItems, elements);
    }

    public void ClearSelection() {
        SelectionHandler.ClearSelection(allItems);
    }
}
