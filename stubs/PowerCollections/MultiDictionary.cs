// Stand-in for Wintellect PowerCollections' MultiDictionary (the package is not served): a key maps to
// a collection of values; only the members the parts call. Written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Wintellect.PowerCollections
{
    public class MultiDictionary<TKey, TValue> : CollectionBase<KeyValuePair<TKey, ICollection<TValue>>>, IEnumerable<KeyValuePair<TKey, ICollection<TValue>>>
    {
        readonly bool allowDuplicateValues;
        readonly Dictionary<TKey, List<TValue>> values = new Dictionary<TKey, List<TValue>>();

        public MultiDictionary(bool allowDuplicateValues)
        {
            this.allowDuplicateValues = allowDuplicateValues;
        }

        /// <summary>The values under <paramref name="key"/>; empty when the key has none.</summary>
        public ICollection<TValue> this[TKey key]
        {
            get { return values.TryGetValue(key, out var list) ? list.AsReadOnly() : (ICollection<TValue>)new TValue[0]; }
        }

        /// <summary>Keys that have at least one value.</summary>
        public ICollection<TKey> Keys
        {
            get { return values.Keys; }
        }

        /// <summary>Whether <paramref name="key"/> has at least one value.</summary>
        public bool ContainsKey(TKey key)
        {
            return values.ContainsKey(key);
        }

        /// <summary>Every value under every key.</summary>
        public ICollection<TValue> Values
        {
            get { return values.Values.SelectMany(v => v).ToList(); }
        }

        /// <summary>Adds <paramref name="value"/> under <paramref name="key"/>; without duplicates allowed, a value already there is not added again.</summary>
        public void Add(TKey key, TValue value)
        {
            if (!values.TryGetValue(key, out var list))
            {
                list = new List<TValue>();
                values.Add(key, list);
            }
            if (allowDuplicateValues || !list.Contains(value))
            {
                list.Add(value);
            }
        }

        public override void Clear()
        {
            values.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, ICollection<TValue>>> GetEnumerator()
        {
            return values.Select(p => new KeyValuePair<TKey, ICollection<TValue>>(p.Key, p.Value.AsReadOnly())).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
