using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The choices of a drop-down or radio group: values with the caption shown for each, in the
    /// order they were added. Captions need not be unique; FindKey and FindValue give the first
    /// match.
    /// </summary>
    public class KeyValueList<T> : IEnumerable<KeyValuePair<string, T>>
    {
        private readonly List<KeyValuePair<string, T>> pairs = new List<KeyValuePair<string, T>>();

        public static KeyValueList<T> FromList(IEnumerable<T> items, Func<T, string> getKey)
        {
            var list = new KeyValueList<T>();
            foreach (var item in items)
            {
                list.Add(getKey(item), item);
            }
            return list;
        }

        public void Add(string key, T value)
        {
            pairs.Add(new KeyValuePair<string, T>(key, value));
        }

        public void Add(KeyValuePair<string, T> pair)
        {
            pairs.Add(pair);
        }

        public int Count => pairs.Count;

        public KeyValuePair<string, T> this[int index] => pairs[index];

        /// <summary>
        /// The captions, in order (a new list on every call).
        /// </summary>
        public List<string> Keys => pairs.Select(pair => pair.Key).ToList();

        /// <summary>
        /// The values, in order (a new list on every call).
        /// </summary>
        public List<T> Values => pairs.Select(pair => pair.Value).ToList();

        /// <summary>
        /// The pairs, in order, as a list a data-bound control can show (members Key and Value).
        /// </summary>
        public List<KeyValuePair<string, T>> KeyValuePairs => pairs.ToList();

        /// <summary>
        /// The caption of the first entry whose value equals the given one; null when none does.
        /// </summary>
        public string FindKey(T value)
        {
            var comparer = EqualityComparer<T>.Default;
            foreach (var pair in pairs)
            {
                if (comparer.Equals(pair.Value, value)) return pair.Key;
            }
            return null;
        }

        /// <summary>
        /// The value of the first entry with the given caption; default(T) when there is none.
        /// </summary>
        public T FindValue(string key)
        {
            foreach (var pair in pairs)
            {
                if (pair.Key == key) return pair.Value;
            }
            return default;
        }

        public IEnumerator<KeyValuePair<string, T>> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class KeyValueList
    {
        public static KeyValueList<T> FromList<T>(IEnumerable<T> items, Func<T, string> getKey)
        {
            return KeyValueList<T>.FromList(items, getKey);
        }

        /// <summary>
        /// Each item captioned by its text (an empty caption for null).
        /// </summary>
        public static KeyValueList<T> FromList<T>(IEnumerable<T> items)
        {
            return KeyValueList<T>.FromList(items, item => item?.ToString() ?? "");
        }

        /// <summary>
        /// Every value of the enumeration, in declaration order, captioned by EnumUtil.GetCaption.
        /// </summary>
        public static KeyValueList<T> FromEnum<T>()
        {
            return FromEnum<T>(value => true);
        }

        /// <summary>
        /// The values of the enumeration that pass the predicate, captioned by EnumUtil.GetCaption.
        /// </summary>
        public static KeyValueList<T> FromEnum<T>(Func<T, bool> predicate)
        {
            return KeyValueList<T>.FromList(Enum.GetValues(typeof(T)).Cast<T>().Where(predicate), value => value.GetCaption());
        }
    }
}
