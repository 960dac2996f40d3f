using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Dictionary helpers, called as extension methods or as DictionaryUtil.Name(...).
    /// </summary>
    public static class DictionaryUtil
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
        /// Adds the value under the key when the key is absent and tells whether it did
        /// (Dictionary.TryAdd of newer frameworks).
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }
            dictionary.Add(key, value);
            return true;
        }
    }
}
