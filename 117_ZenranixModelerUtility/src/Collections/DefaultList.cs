using System.Collections;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Collections
{
    /// <summary>
    /// A list base: a subclass supplies Count, the indexer, Insert, RemoveAt and Clear; Add,
    /// Remove, IndexOf, Contains and CopyTo are built on them (the searches go through the
    /// enumeration, which a subclass may override).
    /// </summary>
    public abstract class DefaultList<T> : IList<T>
    {
        public abstract int Count { get; }

        public abstract T this[int index] { get; set; }

        public abstract void Insert(int index, T item);

        public abstract void RemoveAt(int index);

        public abstract void Clear();

        public virtual bool IsReadOnly => false;

        /// <summary>
        /// Adds at the end: Insert at Count.
        /// </summary>
        public virtual void Add(T item)
        {
            Insert(Count, item);
        }

        public virtual bool Remove(T item)
        {
            var index = IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public virtual int IndexOf(T item)
        {
            var comparer = EqualityComparer<T>.Default;
            var index = 0;
            foreach (var element in this)
            {
                if (comparer.Equals(element, item)) return index;
                index++;
            }
            return -1;
        }

        public virtual bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            foreach (var element in this)
            {
                array[arrayIndex++] = element;
            }
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            return new EnumeratorFromList<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
