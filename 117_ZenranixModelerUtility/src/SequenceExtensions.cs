using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Sequence helpers the parts call as extension methods: all items but the last, items with a
    /// fresh separator between each two, a list's items replaced in place, and a dictionary that
    /// takes repeated keys.
    /// </summary>
    public static class SequenceExtensions
    {
        /// <summary>
        /// All items except the last one (nothing for an empty sequence).
        /// </summary>
        public static IEnumerable<T> SkipLast<T>(this IEnumerable<T> items)
        {
            using (var enumerator = items.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    yield break;
                var previous = enumerator.Current;
                while (enumerator.MoveNext())
                {
                    yield return previous;
                    previous = enumerator.Current;
                }
            }
        }

        /// <summary>
        /// The items with a separator made by <paramref name="createSeparator"/> between each two.
        /// </summary>
        public static IEnumerable<T> Separated<T>(this IEnumerable<T> items, Func<T> createSeparator)
        {
            var first = true;
            foreach (var item in items)
            {
                if (!first)
                    yield return createSeparator();
                first = false;
                yield return item;
            }
        }

        /// <summary>
        /// Replaces each item of the list, in place, by what <paramref name="select"/> makes of it, so
        /// an undo-aware list records the change.
        /// </summary>
        public static void DestructiveSelect<T>(this IList<T> list, Func<T, T> select)
        {
            for (var i = 0; i < list.Count; i++)
            {
                list[i] = select(list[i]);
            }
        }

        /// <summary>
        /// A dictionary of the items that, unlike ToDictionary, does not throw on a repeated key: the
        /// last item with that key gives its value.
        /// </summary>
        public static Dictionary<TKey, TValue> ToDictionarySafe<T, TKey, TValue>(this IEnumerable<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in items)
            {
                result[keySelector(item)] = valueSelector(item);
            }
            return result;
        }
    }
}
