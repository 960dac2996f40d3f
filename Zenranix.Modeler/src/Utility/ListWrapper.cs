/*
 * Passes every IList<T> and non-generic IList call on to the list held in internalList. The
 * explicit IList and ICollection members never touch internalList themselves: they cast or
 * type-test the object argument and call the virtual generic members, so one override takes effect
 * through both interfaces. ListWrapper<T> fixes the wrapped type to IList<T> for callers that need
 * no concrete list type.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// A list that hands every call on to the wrapped list; subclasses override the members they
    /// change (read-only, undo-aware).
    /// </summary>
    public class ListWrapper<TList, T> : IList<T>, IList where TList : IList<T>
    {
        /// <summary>
        /// Protected so subclasses can reach the wrapped list directly and bypass their own
        /// overrides; being readonly, it is never swapped after construction.
        /// </summary>
        protected readonly TList internalList;

        public ListWrapper(TList internalList)
        {
            // There is no null check here, so a null list only fails with NullReferenceException
            // on the first member call.
            this.internalList = internalList;
        }

        public virtual T this[int index]
        {
            get => internalList[index];
            set => internalList[index] = value;
        }

        public virtual int Count => internalList.Count;

        public virtual bool IsReadOnly => internalList.IsReadOnly;

        /// <summary>
        /// Always false whatever the wrapped list is; a list that refuses changes reports that
        /// through IsReadOnly instead.
        /// </summary>
        public virtual bool IsFixedSize => false;

        public virtual void Add(T item) => internalList.Add(item);

        public virtual void Clear() => internalList.Clear();

        public virtual bool Contains(T item) => internalList.Contains(item);

        public virtual void CopyTo(T[] array, int arrayIndex) => internalList.CopyTo(array, arrayIndex);

        public virtual IEnumerator<T> GetEnumerator() => internalList.GetEnumerator();

        public virtual int IndexOf(T item) => internalList.IndexOf(item);

        public virtual void Insert(int index, T item) => internalList.Insert(index, item);

        public virtual bool Remove(T item) => internalList.Remove(item);

        public virtual void RemoveAt(int index) => internalList.RemoveAt(index);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        object IList.this[int index]
        {
            get => this[index];
            // The cast throws InvalidCastException for a value of another type, and throws for
            // null when T is a non-nullable value type.
            set => this[index] = (T)value;
        }

        int IList.Add(object value)
        {
            Add((T)value);
            // Count - 1 is the new item's index only while Add appends at the end of the list.
            return Count - 1;
        }

        /// <summary>
        /// The type test turns a value of another type into false instead of an exception; null
        /// also fails the test, so it gives false even when the list holds null.
        /// </summary>
        bool IList.Contains(object value) => value is T item && Contains(item);

        /// <summary>
        /// Gives -1 for a value of another type or for null, without calling IndexOf.
        /// </summary>
        int IList.IndexOf(object value) => value is T item ? IndexOf(item) : -1;

        void IList.Insert(int index, object value) => Insert(index, (T)value);

        void IList.Remove(object value)
        {
            // A value of another type, or null, is ignored without an error.
            if (value is T item) Remove(item);
        }

        bool ICollection.IsSynchronized => false;

        /// <summary>
        /// The wrapper itself serves as the lock object; IsSynchronized stays false because no
        /// locking is done here.
        /// </summary>
        object ICollection.SyncRoot => this;

        void ICollection.CopyTo(Array array, int index)
        {
            // Copies through this wrapper's enumerator, so an overridden GetEnumerator decides
            // what is copied; Array.SetValue throws when array is too short or its element type
            // does not fit.
            foreach (var item in this) array.SetValue(item, index++);
        }
    }

    /// <summary>
    /// A ListWrapper over any IList of T.
    /// </summary>
    public class ListWrapper<T> : ListWrapper<IList<T>, T>
    {
        public ListWrapper(IList<T> internalList) : base(internalList)
        {
        }
    }
}
