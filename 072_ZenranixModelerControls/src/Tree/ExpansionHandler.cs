/*
 * Sets expansion flags on tree items. SetExpanded writes UserExpanded for explicit expand and
 * collapse, and FilterExpanded controls the view after filtering. After a filter, every
 * FilterExpanded is cleared, a result with fewer than 25 leaves is opened fully, and the ancestors
 * of selected items are opened so that selections stay visible.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    internal static class ExpansionHandler
    {
        public static void ExpandParentItems([CanBeNull] ITreeItemViewModel item)
        {
            // Walks up through each Parent, so the item itself and all its ancestors get expanded;
            // a null item does nothing.
            for (; item != null; item = item.Parent)
            {
                item.SetExpanded(true);
            }
        }

        public static void ExpandItemsAfterFiltering(TreeItemCollection items, IEnumerable<ITreeItemViewModel> leafItems)
        {
            // Clearing first stops expansion from an earlier filter from staying on items the new
            // filter doesn't open.
            SetFilterExpandedRecursively(items, false);

            ExpandSufficientlySmallTree(items, leafItems);

            ExpandAllParentsOfSelectedItems(items, true);
        }

        private const int EXPAND_THRESHOLD = 25;

        public static void ExpandCollapseRecursively<TElement>([NotNull] TreeItemCollection items, bool expand, bool expandSingleRootNode) where TElement : class
        {
            SetExpandedRecursively<TElement>(items, expand);

            // When collapsing, a single root is reopened so that its direct children stay visible.
            if (expandSingleRootNode && !expand && items.Count == 1)
            {
                items.Single().SetExpanded(true);
            }
        }

        private static void SetExpandedRecursively<TElement>([NotNull] TreeItemCollection items, bool expand) where TElement : class
        {
            ExpandCollapseAll(items);

            void ExpandCollapseAll(TreeItemCollection _items)
            {
                // An item whose node declines recursive expansion is left unchanged, and its
                // subtree is not visited.
                foreach (var treeItem in _items.Where(i => i.GetNode<TElement>().ShouldExpandRecursively()))
                {
                    treeItem.SetExpanded(expand);
                    ExpandCollapseAll(((TreeItemViewModel)treeItem).Children);
                }
            }
        }

        public static void ExpandSingleRootItem(IEnumerable<ITreeItemViewModel> items)
        {
            var item = items.SingleOrDefaultSafe(_ => true);
            if (item == null)
            {
                return;
            }

            // A root without children is left as it is.
            if (item.Children.Any())
            {
                item.UserExpanded = true;
            }
        }

        private static void ExpandSufficientlySmallTree(IEnumerable<ITreeItemViewModel> items, IEnumerable<ITreeItemViewModel> leafItems, int expandThreshold = EXPAND_THRESHOLD)
        {
            var leafItemsCount = leafItems.Count();

            // With no leaves, or 25 or more, the tree stays collapsed. Example: 24 leaves expand
            // everything, 25 don't.
            if (leafItemsCount == 0 || leafItemsCount >= expandThreshold)
            {
                return;
            }

            SetFilterExpandedRecursively(items, true);
        }

        public static void ExpandAllParentsOfSelectedItems(IEnumerable<ITreeItemViewModel> items, bool filterExpanded = false)
        {
            foreach (var item in items)
            {
                DoExpandAllParentsOfSelectedNodes(item);
            }

            // Returns true when the item or any of its descendants is selected. A selected item
            // isn't expanded itself, but every ancestor of one is: through FilterExpanded after
            // filtering, through UserExpanded otherwise. The loop doesn't stop at the first hit,
            // so every selected descendant is uncovered.
            bool DoExpandAllParentsOfSelectedNodes(ITreeItemViewModel item)
            {
                if (item.Selected)
                {
                    return true;
                }

                var anyChildHasChildren = false;
                foreach (var childItem in item.Children)
                {
                    if (DoExpandAllParentsOfSelectedNodes(childItem))
                    {
                        if (filterExpanded)
                        {
                            item.FilterExpanded = true;
                        }
                        else
                        {
                            item.UserExpanded = true;
                        }

                        anyChildHasChildren = true;
                    }
                }

                return anyChildHasChildren;
            }
        }

        private static void SetFilterExpandedRecursively(IEnumerable<ITreeItemViewModel> items, bool expand)
        {
            DoSetFilterExpandedRecursively(items);
            void DoSetFilterExpandedRecursively(IEnumerable<ITreeItemViewModel> _items)
            {
                foreach (var item in _items)
                {
                    // Childless items always get false, even when expanding.
                    var filterExpanded = expand && item.Children.Any();
                    item.FilterExpanded = filterExpanded;
                    DoSetFilterExpandedRecursively(item.Children);
                }
            }
        }
    }
}
