// Stand-in for Microsoft.Collections.Extensions' OrderedDictionary (the package is not served): a
// dictionary that keeps its keys in insertion order; only the members the parts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Collections.Extensions
{
	public class OrderedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
	{
		private readonly List<TKey> keys = new List<TKey>();
		private readonly Dictionary<TKey, TValue> values;

		public OrderedDictionary()
			: this(EqualityComparer<TKey>.Default)
		{
		}

		public OrderedDictionary(IEqualityComparer<TKey> comparer)
		{
			values = new Dictionary<TKey, TValue>(comparer);
		}

		public int Count => keys.Count;

		public IEnumerable<TKey> Keys => keys;

		public IEnumerable<TValue> Values => keys.Select(key => values[key]);

		/// <summary>
		/// Setting an existing key replaces its value in place; a new key goes to the end.
		/// </summary>
		public TValue this[TKey key]
		{
			get => values[key];
			set
			{
				if (!values.ContainsKey(key))
					keys.Add(key);
				values[key] = value;
			}
		}

		public void Add(TKey key, TValue value)
		{
			values.Add(key, value);
			keys.Add(key);
		}

		public bool ContainsKey(TKey key) => values.ContainsKey(key);

		public bool TryGetValue(TKey key, out TValue value) => values.TryGetValue(key, out value);

		public bool Remove(TKey key)
		{
			if (!values.Remove(key))
				return false;
			keys.Remove(key);
			return true;
		}

		public int IndexOf(TKey key) => keys.IndexOf(key);

		public void Clear()
		{
			keys.Clear();
			values.Clear();
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() =>
			keys.Select(key => new KeyValuePair<TKey, TValue>(key, values[key])).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
