/*
 * Reconciles a TreeItemCollection in place, level by level, against a list of nodes. Items whose
 * node is gone or hidden are removed, and surviving items take the properties of their equivalent
 * new node. New visible nodes get fresh items, and each level is resorted into the node list's
 * order. Selected items found during the walk are collected into one list that is returned to the
 * caller. LazyLoadChildren tells whether a lazy item still has its children to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
  internal class TreeGridItemHandler<TElement>
    where TElement : class
  {
    /// <summary>
    /// Returns true only for a lazy item that has no child items yet and whose node reports
    /// children; every other item yields false.
    /// </summary>
    internal bool LazyLoadChildren([NotNull] ITreeItemViewModel item)
    {
      var lazyItem = item as LazyMultiImageTreeItemViewModel;
      if (lazyItem == null)
      {
        return false;
      }
      if (lazyItem.Children.Any())
      {
        return false;
      }
      var itemNode = lazyItem.GetNode<TElement>();
      return itemNode.HasChildren();
    }

    [NotNull]
    public IEnumerable<ITreeItemViewModel> UpdateTreeItems([NotNull] TreeItemCollection existingItems, [CanBeNull] IEnumerable<INode<TElement>> newNodes, string filterText)
    {
      // A null or empty node list clears this level and reports no selection.
      var newNodeList = newNodes?.ToList();
      if (newNodeList == null || !newNodeList.Any())
      {
        existingItems.Clear();
        return Enumerable.Empty<ITreeItemViewModel>();
      }

      IList<ITreeItemViewModel> selectedItems = new List<ITreeItemViewModel>();
      // The filter text is trimmed once here and then passed unchanged to every level.
      DoUpdateItems(existingItems, newNodeList, ref selectedItems, filterText?.Trim());

      return selectedItems;
    }

    private void DoUpdateItems([NotNull] TreeItemCollection existingItems, [NotNull] IList<INode<TElement>> newNodes, ref IList<ITreeItemViewModel> selectedItems, string filterText)
    {
      var newVisibleNodes = newNodes.Where(n => n.ViewState.Visible).ToList();

      // An item is removed when no new node is equivalent to its node, or when the equivalent node
      // is hidden. Single requires exactly one equivalent node per item. ToArray snapshots the
      // matches so removals don't disturb the enumeration.
      foreach (var existingItem in existingItems.Where(existingItem => newNodes.All(newNode => !newNode.IsEquivalent(existingItem.GetNode<TElement>())) || !newNodes.Single(newNode => newNode.IsEquivalent(existingItem.GetNode<TElement>())).ViewState.Visible).ToArray())
      {
        existingItems.Remove(existingItem);
      }

      foreach (var existingItem in existingItems)
      {
        // After the removals, every remaining item has a visible equivalent node, so First finds
        // one.
        var newNodeWithUpdatedProperties = newVisibleNodes.First(existingItem.GetNode<TElement>().IsEquivalent);

        // Every existing item must be a MultiImageTreeItemViewModel here.
        var multiImageTreeItem = (MultiImageTreeItemViewModel)existingItem;
        multiImageTreeItem.Node = newNodeWithUpdatedProperties;
        multiImageTreeItem.Expanded = newNodeWithUpdatedProperties.ViewState.Expanded;
        multiImageTreeItem.PreIcon = newNodeWithUpdatedProperties.PreIcon;
        multiImageTreeItem.Icon = newNodeWithUpdatedProperties.Icon;
        multiImageTreeItem.Excluded = newNodeWithUpdatedProperties.Excluded;
        multiImageTreeItem.FilterText = filterText;

        // A lazy node that the user had expanded gets GetChildNodes called before the recursion
        // below; the returned list is discarded.
        if (newNodeWithUpdatedProperties.ViewState.UserExpanded && newNodeWithUpdatedProperties.IsLazy)
        {
          newNodeWithUpdatedProperties.GetChildNodes();
        }
      }

      // Only visible nodes without an equivalent item get a new item. A lazy node is built as a
      // lazy item, which is told through HasChildren(false) whether the node has children.
      foreach (var newVisibleNode in newVisibleNodes.Where(newNode => existingItems.All(existingItem => !existingItem.GetNode<TElement>().IsEquivalent(newNode))))
      {
        var treeItem = newVisibleNode.IsLazy
          ? new LazyMultiImageTreeItemViewModel(newVisibleNode.PreIcon, newVisibleNode.Icon, newVisibleNode.Label, newVisibleNode.Excluded, newVisibleNode.HasChildren(false), filterText)
          : new MultiImageTreeItemViewModel(newVisibleNode.PreIcon, newVisibleNode.Icon, newVisibleNode.Label, newVisibleNode.Excluded, filterText);
        treeItem.Node = newVisibleNode;

        // For a brand-new lazy item, LazyLoadChildren is true whenever its node has children,
        // because the item has none yet.
        if (newVisibleNode.IsLazy && newVisibleNode.InitiallyExpanded && LazyLoadChildren(treeItem))
        {
          newVisibleNode.GetChildNodes();
        }

        treeItem.Expanded = newVisibleNode.ViewState.Expanded;

        existingItems.Add(treeItem);
      }

      // Items are ordered by their node's position in the full node list, hidden nodes included;
      // for example, nodes [A,B,C] with items [C,A] become [A,C].
      existingItems.Sort(new TreeGridItemByNodeCollectionExampleComparer(newNodes));

      // Because the list is passed by ref, every recursive level appends to the same list.
      selectedItems.AddRange(existingItems.Where(i => i.GetNode<TElement>().ViewState.Selected));

      foreach (var existingItem in existingItems)
      {
        var node = existingItem.GetNode<TElement>();
        // Non-lazy nodes always recurse, while lazy ones recurse only when IsExpandedLazyNode
        // holds. Every item must be a TreeItemViewModel for the Children cast.
        if (!node.IsLazy || node.IsExpandedLazyNode())
        {
          DoUpdateItems(((TreeItemViewModel)existingItem).Children, node.GetChildNodes(), ref selectedItems, filterText);
        }
      }
    }

    private class TreeGridItemByNodeCollectionExampleComparer : IComparer<ITreeItemViewModel>
    {
      private readonly ICollection<INode<TElement>> exampleCollection;

      public TreeGridItemByNodeCollectionExampleComparer(ICollection<INode<TElement>> exampleCollection)
      {
        this.exampleCollection = exampleCollection;
      }

      public int Compare(ITreeItemViewModel x, ITreeItemViewModel y)
      {
        // Items are compared by the position of their nodes in the collection supplied to the
        // constructor.
        var indexOfX = exampleCollection.IndexOf(x?.GetNode<TElement>());
        var indexOfY = exampleCollection.IndexOf(y?.GetNode<TElement>());
        return indexOfX.CompareTo(indexOfY);
      }
    }
  }
}
