using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Collection helpers the parts call, as extension methods or as EnumerableUtil.Name(...).
    /// </summary>
    public static class EnumerableUtil
    {
        /// <summary>
        /// Splits the items in one pass: those that match the predicate, and the rest, each in
        /// their original order.
        /// </summary>
        public static (List<T> Matching, List<T> Remainder) WhereWithRemainder<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            var matching = new List<T>();
            var remainder = new List<T>();
            foreach (var item in items)
            {
                (predicate(item) ? matching : remainder).Add(item);
            }
            return (matching, remainder);
        }

        /// <summary>
        /// The items, or no items when there are none at all (null).
        /// </summary>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> items)
        {
            return items ?? Enumerable.Empty<T>();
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
        /// The items' texts, one per line.
        /// </summary>
        public static string Separated<T>(this IEnumerable<T> items)
        {
            return items.Separated(Environment.NewLine);
        }

        /// <summary>
        /// The first item that is not null, or null when there is none.
        /// </summary>
        public static T FirstNotNull<T>(this IEnumerable<T> items) where T : class
        {
            return items.FirstOrDefault(item => item != null);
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
        /// Takes the top item off the stack, when there is one (Stack.TryPop of newer frameworks).
        /// </summary>
        public static bool TryPop<T>(this Stack<T> stack, out T result)
        {
            if (stack.Count == 0)
            {
                result = default;
                return false;
            }
            result = stack.Pop();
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

        public static HashSet<T> ToSet<T>(this IEnumerable<T> items, IEqualityComparer<T> comparer)
        {
            return new HashSet<T>(items, comparer);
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
        public static bool UnorderedEquals<T>(this IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T> comparer = null)
        {
            var counts = new Dictionary<T, int>(comparer ?? EqualityComparer<T>.Default);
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
    
        /// <summary>
        /// True when both hold the same items, each as often, in any order, comparing with the
        /// given comparer.
        /// </summary>
        public static bool AreEquivalent<T>(IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T> comparer)
        {
            return first.UnorderedEquals(second, comparer);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Calls the action with each item and its position (0, 1, ...).
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in items)
            {
                action(item, index++);
            }
        }

        /// <summary>
        /// A read-only view of the list: later changes to the list show through it.
        /// </summary>
        public static ReadOnlyList<T> ReadOnly<T>(this IList<T> items)
        {
            return new ReadOnlyList<T>(items);
        }

        /// <summary>
        /// A read-only copy of the items.
        /// </summary>
        public static ReadOnlyList<T> ReadOnly<T>(this IEnumerable<T> items)
        {
            return new ReadOnlyList<T>(items.ToList());
        }

        /// <summary>
        /// The items' texts, one per line.
        /// </summary>
        public static string NewlineSeparated<T>(this IEnumerable<T> items)
        {
            return string.Join(Environment.NewLine, items);
        }

        /// <summary>
        /// The items' texts joined with "," (no space).
        /// </summary>
        public static string CompactCommaSeparated<T>(this IEnumerable<T> items)
        {
            return string.Join(",", items);
        }

        public static IEnumerable<T> From<T>(params T[] items)
        {
            return items;
        }

        /// <summary>
        /// The index of the first item equal to the value, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> items, T value)
        {
            var comparer = EqualityComparer<T>.Default;
            return items.IndexOf(item => comparer.Equals(item, value));
        }

        /// <summary>
        /// The keys that more than one item has, each with all the items that have it, in the
        /// order the keys first occur.
        /// </summary>
        public static IDictionary<TKey, IEnumerable<T>> DuplicatesAsDictionary<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
        {
            var result = new Dictionary<TKey, IEnumerable<T>>(comparer ?? EqualityComparer<TKey>.Default);
            foreach (var group in items.GroupBy(keySelector, comparer ?? EqualityComparer<TKey>.Default))
            {
                var list = group.ToList();
                if (list.Count > 1)
                {
                    result.Add(group.Key, list);
                }
            }
            return result;
        }

        /// <summary>
        /// True when one of the texts equals the value, ignoring case.
        /// </summary>
        public static bool ContainsIgnoreCase(this IEnumerable<string> items, string value)
        {
            return items.Contains(value, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The one item; the default value when there is none or more than one (never throws,
        /// unlike SingleOrDefault).
        /// </summary>
        public static T SingleOrDefaultSafe<T>(this IEnumerable<T> items)
        {
            return items.SingleOrDefaultSafe(_ => true);
        }

        /// <summary>
        /// The one item that matches; the default value when none or more than one does (never
        /// throws, unlike SingleOrDefault).
        /// </summary>
        public static T SingleOrDefaultSafe<T>(this IEnumerable<T> items, Func<T, bool> predicate, T defaultValue = default)
        {
            var found = false;
            var result = defaultValue;
            foreach (var item in items)
            {
                if (!predicate(item)) continue;
                if (found) return defaultValue;
                found = true;
                result = item;
            }
            return result;
        }

        /// <summary>
        /// The selected values that are not null.
        /// </summary>
        public static IEnumerable<TResult> SelectNotNull<T, TResult>(this IEnumerable<T> items, Func<T, TResult> selector)
        {
            return items.Select(selector).Where(result => result != null);
        }

        /// <summary>
        /// The start and each next item after it (start, next(start), next(next(start)), ...) up
        /// to the first null, which is left out; empty when start is null.
        /// </summary>
        public static IEnumerable<T> Repeat<T>(this T start, Func<T, T> next) where T : class
        {
            for (var item = start; item != null; item = next(item))
            {
                yield return item;
            }
        }

        /// <summary>
        /// The items the function gives for the value; none when the value is null.
        /// </summary>
        public static IEnumerable<TResult> MaybeEnumerable<T, TResult>(T value, Func<T, IEnumerable<TResult>> getItems) where T : class
        {
            return value == null ? Enumerable.Empty<TResult>() : getItems(value);
        }

        /// <summary>
        /// The items of both, alternating, starting with the first; when one runs out, the rest of
        /// the other follows.
        /// </summary>
        public static IEnumerable<T> Intertwine<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            using (var a = first.GetEnumerator())
            using (var b = second.GetEnumerator())
            {
                bool hasA = a.MoveNext(), hasB = b.MoveNext();
                while (hasA || hasB)
                {
                    if (hasA)
                    {
                        yield return a.Current;
                        hasA = a.MoveNext();
                    }
                    if (hasB)
                    {
                        yield return b.Current;
                        hasB = b.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// One more item first when the condition holds (made only then), followed by the items.
        /// </summary>
        public static IEnumerable<T> PrependIf<T>(this IEnumerable<T> items, bool condition, Func<T> getItem)
        {
            if (condition)
            {
                yield return getItem();
            }
            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// The items, followed by one more when the condition holds (made only then).
        /// </summary>
        public static IEnumerable<T> AppendIf<T>(this IEnumerable<T> items, bool condition, Func<T> getItem)
        {
            foreach (var item in items)
            {
                yield return item;
            }
            if (condition)
            {
                yield return getItem();
            }
        }

        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> items) where T : class
        {
            return items.Where(item => item != null);
        }

        /// <summary>
        /// True when the two have at least one item in common.
        /// </summary>
        public static bool OverlapsWith<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            var set = new HashSet<T>(second);
            return first.Any(set.Contains);
        }

        /// <summary>
        /// Removes each of the items from the collection (the items are read first, so they may
        /// come from the collection itself).
        /// </summary>
        public static void RemoveMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Remove(item);
            }
        }

        /// <summary>
        /// Sorted by the texts in natural order: runs of digits compare as numbers, so "jdk-9"
        /// comes before "jdk-11"; other text compares ordinally, ignoring case.
        /// </summary>
        public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> items, Func<T, string> getText)
        {
            return items.OrderBy(getText, AlphaNumericComparer.Instance);
        }

        public static IOrderedEnumerable<T> OrderByDescendingAlphaNumeric<T>(this IEnumerable<T> items, Func<T, string> getText)
        {
            return items.OrderByDescending(getText, AlphaNumericComparer.Instance);
        }

        private sealed class AlphaNumericComparer : IComparer<string>
        {
            public static readonly AlphaNumericComparer Instance = new AlphaNumericComparer();

            public int Compare(string x, string y)
            {
                if (ReferenceEquals(x, y)) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                int i = 0, j = 0;
                while (i < x.Length && j < y.Length)
                {
                    if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                    {
                        int startX = i, startY = j;
                        while (i < x.Length && char.IsDigit(x[i])) i++;
                        while (j < y.Length && char.IsDigit(y[j])) j++;
                        var numberX = x.Substring(startX, i - startX).TrimStart('0');
                        var numberY = y.Substring(startY, j - startY).TrimStart('0');
                        var byNumber = numberX.Length != numberY.Length
                            ? numberX.Length.CompareTo(numberY.Length)
                            : string.CompareOrdinal(numberX, numberY);
                        if (byNumber != 0) return byNumber;
                    }
                    else
                    {
                        var byChar = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                        if (byChar != 0) return byChar;
                        i++;
                        j++;
                    }
                }
                return (x.Length - i).CompareTo(y.Length - j);
            }
        }
    }
}
