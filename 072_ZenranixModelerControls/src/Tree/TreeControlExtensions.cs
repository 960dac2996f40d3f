/*
 * Maps between tree view models, their nodes and elements, and the flat row indexes of a tree
 * control. Row positions come from a depth-first walk of the control's DataStore: each item takes
 * one row, and only expanded items add their Children, so the numbering changes whenever expansion
 * changes. Other helpers find items by element, list descendants and flatten context menus.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Generic;
    using System.Linq;
    using Eto.Forms;
    using Zenranix.Common;

    public static class TreeControlExtensions
    {
        /// <summary>
        /// Assumes the item is a TreeItemViewModel whose node is an INode&lt;TElement&gt;; either
        /// cast throws otherwise.
        /// </summary>
        [NotNull]
        public static INode<TElement> GetNode<TElement>([NotNull] this ITreeItemViewModel item) where TElement : class
            => (INode<TElement>)((TreeItemViewModel)item).Node;

        public static IReadOnlyCollection<int> GetRowIndexes(this ITreeControl treeControl, IEnumerable<ITreeItemViewModel> treeGridItems)
        {
            var rowIndexes = new List<int>();

            // Starts at -1 so the first visited item gets row 0. The counter is shared across the
            // recursion, so rows are numbered in walk order.
            int currentRowIndex = -1;
            // Found items are removed from this copy, so each item is reported once and the
            // caller's sequence stays unchanged.
            var itemsToFindList = treeGridItems?.ToList();
            if (itemsToFindList != null && itemsToFindList.Any())
            {
                GetRowIndexesInner((TreeItemCollection)treeControl.DataStore, itemsToFindList);
            }

            // Indexes come back in row order, not in the order of treeGridItems; hidden or absent
            // items give no entry.
            return rowIndexes.AsReadOnly();

            void GetRowIndexesInner(TreeItemCollection sourceItems, ICollection<ITreeItemViewModel> itemsToFind)
            {
                foreach (var item in sourceItems)
                {
                    currentRowIndex++;
                    if (itemsToFind != null && itemsToFind.Contains(item))
                    {
                        rowIndexes.Add(currentRowIndex);
                        itemsToFind.Remove(item);
                    }

                    if (item.Expanded)
                    {
                        GetRowIndexesInner(((TreeItemViewModel)item).Children, itemsToFind);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the same visible order as GetRowIndexes and returns the item at rowIndex, or null
        /// when the index is out of range. Example: an expanded root A with children B and C, then
        /// a root D: row 2 is C and row 3 is D.
        /// </summary>
        public static ITreeItemViewModel GetTreeGridItem(this TreeItemCollection items, int rowIndex)
        {
            var position = -1;
            return GetTreeGridItemByIndex(items);

            ITreeItemViewModel GetTreeGridItemByIndex(TreeItemCollection treeGridItemCollection)
            {
                ITreeItemViewModel result = null;
                foreach (var item in treeGridItemCollection)
                {
                    position++;
                    if (position == rowIndex)
                    {
                        result = item;
                        break;
                    }

                    if (item.Expanded)
                    {
                        result = GetTreeGridItemByIndex(((TreeItemViewModel)item).Children);
                        if (result != null)
                        {
                            break;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// The object as a one-element sequence when it is a TElement, otherwise null.
        /// </summary>
        [CanBeNull]
        public static IEnumerable<TElement> ObjectAsEnumerableOrDefault<TElement>([CanBeNull] this object obj)
            => obj is TElement element ? new[] { element } : null;

        /// <summary>
        /// Changes only UserExpanded; FilterExpanded is left alone.
        /// </summary>
        public static void SetExpanded(this ITreeItemViewModel item, bool expanded)
        {
            item.UserExpanded = expanded;
        }

        [CanBeNull]
        public static ITreeItemViewModel TryFindTreeItemForElement<TElement>([CanBeNull] this TreeItemCollection items, [CanBeNull] TElement element) where TElement : class
        {
            if (element == null || items == null)
            {
                return null;
            }

            // Each level is checked in full before any of its subtrees, and Equals on the element
            // decides a match.
            var result = items.FirstOrDefault(item => element.Equals(GetNode<TElement>(item).Object));
            if (result != null)
            {
                return result;
            }

            foreach (TreeItemViewModel childItem in items)
            {
                result = childItem.Children.TryFindTreeItemForElement(element);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Yields every descendant in pre-order; the item itself isn't included.
        /// </summary>
        public static IEnumerable<ITreeItemViewModel> GetAllChildItems(ITreeItemViewModel item)
        {
            foreach (var childItem in item.Children)
            {
                yield return childItem;
                foreach (var li in GetAllChildItems(childItem))
                {
                    yield return li;
                }
            }
        }

        /// <summary>
        /// Example: three visible rows give 2; an empty tree gives -1.
        /// </summary>
        public static int GetLastRowIndex(this ITreeControl treeControl) => GetVisibleRows((TreeItemCollection)treeControl.DataStore) - 1;

        public static bool IsFirstRowSelected(this ITreeControl treeControl) => treeControl.SelectedItem != null && treeControl.GetFirstSelectedRowIndex() == 0;

        /// <summary>
        /// With no selection, both index helpers return -1, which equals GetLastRowIndex of an
        /// empty tree; the SelectedItem check keeps that from counting as selected.
        /// </summary>
        public static bool IsLastRowSelected(this ITreeControl treeControl) => treeControl.SelectedItem != null && treeControl.GetLastSelectedRowIndex() == treeControl.GetLastRowIndex();

        public static int GetFirstSelectedRowIndex(this ITreeControl treeControl) => !treeControl.SelectedRows.Any() ? -1 : treeControl.SelectedRows.Min();

        public static int GetLastSelectedRowIndex(this ITreeControl treeControl) => !treeControl.SelectedRows.Any() ? -1 : treeControl.SelectedRows.Max();

        public static IEnumerable<MenuItem> GetAllMenuItems(this ITreeControl treeControl) =>
            treeControl.ContextMenu == null
                ? Enumerable.Empty<MenuItem>()
                : treeControl.ContextMenu.Items.SelectMany(GetAllMenuItems);

        /// <summary>
        /// Returns the item followed by everything nested under it; only a ButtonMenuItem has
        /// sub-items to descend into.
        /// </summary>
        internal static IEnumerable<MenuItem> GetAllMenuItems(MenuItem menuItem)
        {
            IEnumerable<MenuItem> menuItems = new[] { menuItem };

            if (menuItem is ButtonMenuItem buttonMenuItem)
            {
                menuItems = menuItems.Concat(buttonMenuItem.Items.SelectMany(GetAllMenuItems));
            }

            return menuItems;
        }

        /// <summary>
        /// A collapsed item counts as one row however many children it has.
        /// </summary>
        internal static int GetVisibleRows(TreeItemCollection treeGridItemCollection) =>
            treeGridItemCollection.Count + treeGridItemCollection.Where(item => item.Expanded)
                .Sum(item => GetVisibleRows((item as TreeItemViewModel)?.Children));
    }
}
