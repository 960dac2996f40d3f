using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Guard
{
    /// <summary>
    /// Registry checks that fail with a readable message instead of the dictionary's own
    /// "same key" exception.
    /// </summary>
    public static class DictionaryGuard
    {
        /// <summary>
        /// Adds the value under the key; when the key is there already, throws an
        /// InvalidOperationException naming what was registered twice ("Duplicate type converter:
        /// System.Guid").
        /// </summary>
        public static void AddOrFailWithMessage<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value, string description, Func<TKey, string> describeKey)
        {
            if (dictionary.ContainsKey(key))
            {
                throw new InvalidOperationException($"Duplicate {description}: {describeKey(key)}");
            }
            dictionary.Add(key, value);
        }
    }
}
