using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// List helpers the parts call as ListUtil.Name(...) (MoveUp, MoveDown and Shuffle also as extension
    /// methods). They change the given list in place, so an undo-aware list records each change.
    /// </summary>
    public static class ListUtil
    {
        public static List<T> New<T>(params T[] items)
        {
            return new List<T>(items);
        }

        /// <summary>
        /// The valid indexes of the list, 0 to Count - 1, as the list is now.
        /// </summary>
        public static IEnumerable<int> Indexes<T>(IList<T> list)
        {
            return Enumerable.Range(0, list.Count);
        }

        public static void AddRange<T>(IList<T> list, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Removes every item that matches; returns how many were removed.
        /// </summary>
        public static int RemoveAll<T>(this IList<T> list, Predicate<T> match)
        {
            var removed = 0;
            for (var i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                    removed++;
                }
            }
            return removed;
        }

        /// <summary>
        /// Swaps the item with the one before it; does nothing when it is first or not in the
        /// list.
        /// </summary>
        public static void MoveUp<T>(this IList<T> list, T item)
        {
            var index = list.IndexOf(item);
            if (index > 0)
            {
                list.RemoveAt(index);
                list.Insert(index - 1, item);
            }
        }

        /// <summary>
        /// Swaps the item with the one after it; does nothing when it is last or not in the list.
        /// </summary>
        public static void MoveDown<T>(this IList<T> list, T item)
        {
            var index = list.IndexOf(item);
            if (index >= 0 && index < list.Count - 1)
            {
                list.RemoveAt(index);
                list.Insert(index + 1, item);
            }
        }

        /// <summary>
        /// Puts the items in a random order, in place (cryptographic randomness, as passwords are
        /// shuffled with it).
        /// </summary>
        /// <summary>
        /// Puts the new item in the place of the first occurrence of the old one; the list stays
        /// as it is when the old item is not in it.
        /// </summary>
        public static void ReplaceFirst<T>(this IList<T> list, T oldItem, T newItem)
        {
            var index = list.IndexOf(oldItem);
            if (index >= 0)
            {
                list[index] = newItem;
            }
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            using (var random = RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                for (var i = list.Count - 1; i > 0; i--)
                {
                    random.GetBytes(bytes);
                    var j = (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(i + 1));
                    (list[i], list[j]) = (list[j], list[i]);
                }
            }
        }

        /// <summary>
        /// Makes the list hold the new items in their order. An item of the list that the comparer
        /// finds equal to a new item stays (the same object) in that item's place; new items
        /// without an equal are added; the rest are removed. Items already in place are not
        /// touched.
        /// </summary>
        public static void MergeWithNewOrder<T>(IList<T> list, IList<T> newItems, IEqualityComparer<T> comparer)
        {
            var remaining = list.ToList();
            var result = new List<T>();
            foreach (var newItem in newItems)
            {
                var index = remaining.FindIndex(item => comparer.Equals(item, newItem));
                if (index >= 0)
                {
                    result.Add(remaining[index]);
                    remaining.RemoveAt(index);
                }
                else
                {
                    result.Add(newItem);
                }
            }

            var same = EqualityComparer<T>.Default;
            for (var i = 0; i < result.Count; i++)
            {
                if (i < list.Count && same.Equals(list[i], result[i])) continue;
                var at = -1;
                for (var j = i + 1; j < list.Count; j++)
                {
                    if (same.Equals(list[j], result[i])) { at = j; break; }
                }
                if (at >= 0) list.RemoveAt(at);
                list.Insert(i, result[i]);
            }
            while (list.Count > result.Count)
            {
                list.RemoveAt(list.Count - 1);
            }
        }
    }
}
