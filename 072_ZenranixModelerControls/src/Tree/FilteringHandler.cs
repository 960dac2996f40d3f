/*
 * Filters a tree of view models by text and prepares the filtered view. FilterItems sets each
 * item's MatchesFilter, rebuilds each parent's ChildrenMatchingFilter and returns the matching
 * top-level items. OnFilterTextChanged takes that result to select the first leaf and set
 * expansion. An item matches when there is no filter text, when it reports a match through
 * IAllowFiltering, or when a descendant matches; everything under a direct match stays visible.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;

    internal static class FilteringHandler
    {
        private static bool HasFilterText([CanBeNull] string text) => !string.IsNullOrWhiteSpace(text);

        public static TreeItemCollection FilterItems(TreeItemCollection items, string filterText)
        {
            // Surrounding spaces are removed before matching, so " wall " is compared as "wall".
            filterText = filterText?.Trim();
            var hasFilterText = HasFilterText(filterText);

            DoFilterItems(items);

            return new TreeItemCollection(items.Where(i => i.MatchesFilter));

            void DoFilterItems(TreeItemCollection _items)
            {
                foreach (var item in _items)
                {
                    ((TreeItemViewModel)item).FilterText = filterText;
                    ((TreeItemViewModel)item).ChildrenMatchingFilter.Clear();

                    // While filter text is present, an item that doesn't implement IAllowFiltering
                    // can match only through a descendant.
                    var matchesFilter = !hasFilterText || (item is IAllowFiltering allowFiltering && allowFiltering.HasFilterMatch(filterText));

                    var children = ((TreeItemViewModel)item).AllChildren;
                    if (matchesFilter)
                    {
                        item.MatchesFilter = true;
                        // A direct match makes its whole subtree matching without testing the
                        // descendants against the text.
                        ClearFilteredItems(children);
                        SetFilterText(children);
                        if (item.Parent != null)
                        {
                            ((TreeItemViewModel)item.Parent).ChildrenMatchingFilter.Add(item);
                        }
                    }
                    else
                    {
                        // Children are filtered first, so their MatchesFilter values are current
                        // when this item is judged.
                        DoFilterItems(children);
                        var itemMatchesFilter = children.Any(i => i.MatchesFilter);
                        item.MatchesFilter = itemMatchesFilter;

                        if (itemMatchesFilter && item.Parent != null)
                        {
                            ((TreeItemViewModel)item.Parent).ChildrenMatchingFilter.Add(item);
                        }
                    }
                }
            }

            void ClearFilteredItems(TreeItemCollection _items)
            {
                foreach (var item in _items)
                {
                    ((TreeItemViewModel)item).ChildrenMatchingFilter.Clear();
                    // The parent's list was cleared when the parent was visited, so the lists are
                    // rebuilt from the top down.
                    item.MatchesFilter = true;
                    if (item.Parent != null)
                    {
                        ((TreeItemViewModel)item.Parent).ChildrenMatchingFilter.Add(item);
                    }

                    ClearFilteredItems(((TreeItemViewModel)item).AllChildren);
                }
            }

            void SetFilterText(TreeItemCollection _items)
            {
                foreach (var item in _items)
                {
                    ((TreeItemViewModel)item).FilterText = filterText;
                    SetFilterText(((TreeItemViewModel)item).AllChildren);
                }
            }
        }

        public static void OnFilterTextChanged(TreeItemCollection itemsMatchingFilter, string filterText)
        {
            IEnumerable<ITreeItemViewModel> leafItems = new List<ITreeItemViewModel>();
            var hasFilterText = HasFilterText(filterText);

            // Without filter text nothing is selected and the leaf list stays empty, so expansion
            // only clears filter expansion and opens the ancestors of selected items.
            if (hasFilterText)
            {
                leafItems = GetAllLeafItemsFlattened(itemsMatchingFilter).ToList();

                var firstLeafItem = leafItems.FirstOrDefault();
                if (firstLeafItem != null)
                {
                    SelectionHandler.SelectFirstLeafItem(itemsMatchingFilter, firstLeafItem);
                }
            }

            ExpansionHandler.ExpandItemsAfterFiltering(itemsMatchingFilter, leafItems);
        }

        /// <summary>
        /// Yields childless items depth-first, each item's subtree before the next sibling.
        /// </summary>
        private static IEnumerable<ITreeItemViewModel> GetAllLeafItemsFlattened(TreeItemCollection items)
        {
            foreach (var item in items)
            {
                if (item.Children.Any())
                {
                    foreach (var c in GetAllLeafItemsFlattened(item.Children))
                    {
                        yield return c;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }
    }
}
