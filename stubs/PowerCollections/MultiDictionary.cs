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

        /// <summary>The values under <paramref name="key"/>, a live view: adding to it adds under the key (callers fill the dictionary through it).</summary>
        public ICollection<TValue> this[TKey key]
        {
            get { return new ValuesView(this, key); }
        }

        sealed class ValuesView : ICollection<TValue>
        {
            readonly MultiDictionary<TKey, TValue> owner;
            readonly TKey key;

            public ValuesView(MultiDictionary<TKey, TValue> owner, TKey key)
            {
                this.owner = owner;
                this.key = key;
            }

            List<TValue> List => owner.values.TryGetValue(key, out var list) ? list : new List<TValue>();
            public int Count => List.Count;
            public bool IsReadOnly => false;
            public void Add(TValue item) => owner.Add(key, item);
            public void Clear() => owner.values.Remove(key);
            public bool Contains(TValue item) => List.Contains(item);
            public void CopyTo(TValue[] array, int arrayIndex) => List.CopyTo(array, arrayIndex);
            public bool Remove(TValue item)
            {
                var removed = List.Remove(item);
                if (removed && List.Count == 0) owner.values.Remove(key);
                return removed;
            }
            public IEnumerator<TValue> GetEnumerator() => List.ToList().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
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
