using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Collection helpers the parts call as extension methods (container set-up, options, undo).
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Returns the value stored under the key; when there is none, creates it, stores it and
        /// returns it.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = create();
                dictionary.Add(key, value);
            }
            return value;
        }

        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            return dictionary.GetOrCreate(key, () => create(key));
        }

        /// <summary>
        /// The value under the key, or the given default when the key is absent.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// The items' texts joined with ", ".
        /// </summary>
        public static string CommaSeparated<T>(this IEnumerable<T> items)
        {
            return string.Join(", ", items);
        }

        /// <summary>
        /// The items' texts as a list for a sentence: "a, b and c" (the last two joined by
        /// lastSeparator).
        /// </summary>
        public static string CommasAnd<T>(this IEnumerable<T> items, string lastSeparator = " and ")
        {
            var texts = items.Select(item => item?.ToString()).ToList();
            return texts.Count <= 1
                ? string.Concat(texts)
                : string.Join(", ", texts.Take(texts.Count - 1)) + lastSeparator + texts[texts.Count - 1];
        }

        /// <summary>
        /// The keys that more than one item has, each once, in the order they first repeat.
        /// </summary>
        public static IEnumerable<TKey> Duplicates<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
        {
            var seen = new HashSet<TKey>(comparer ?? EqualityComparer<TKey>.Default);
            var reported = new HashSet<TKey>(comparer ?? EqualityComparer<TKey>.Default);
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!seen.Add(key) && reported.Add(key))
                {
                    yield return key;
                }
            }
        }

        public static IEnumerable<T> Duplicates<T>(this IEnumerable<T> items)
        {
            return items.Duplicates(item => item);
        }

        /// <summary>
        /// The items' texts joined with the separator.
        /// </summary>
        public static string Separated<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>
        /// The top item of the stack, when there is one (Stack.TryPeek of newer frameworks).
        /// </summary>
        public static bool TryPeek<T>(this Stack<T> stack, out T result)
        {
            if (stack.Count == 0)
            {
                result = default;
                return false;
            }
            result = stack.Peek();
            return true;
        }

        /// <summary>
        /// The index of the first item that matches, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in items)
            {
                if (predicate(item)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// The distinct items as a set.
        /// </summary>
        public static HashSet<T> ToSet<T>(this IEnumerable<T> items)
        {
            return new HashSet<T>(items);
        }

        /// <summary>
        /// Adds every item to the collection (a set skips the ones it holds already).
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// True when both hold the same items, each as often, in any order.
        /// </summary>
        public static bool UnorderedEquals<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            var counts = new Dictionary<T, int>();
            var nulls = 0;
            foreach (var item in first)
            {
                if (item == null) nulls++;
                else counts[item] = counts.GetOrDefault(item) + 1;
            }
            foreach (var item in second)
            {
                if (item == null) nulls--;
                else if (counts.TryGetValue(item, out var count) && count > 0) counts[item] = count - 1;
                else return false;
            }
            return nulls == 0 && counts.Values.All(count => count == 0);
        }
    }
}
