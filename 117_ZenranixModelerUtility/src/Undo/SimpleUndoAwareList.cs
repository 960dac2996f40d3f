/*
 * List wrapper that reads straight from the wrapped list but runs every write (indexer set, Add,
 * Clear, Remove, Insert, RemoveAt) inside UndoManager.Do. Each call uses the stored provider and a
 * description made of the operation name plus the element type's description.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility.Undo
{
    /// <summary>
    /// undo safe version of list, that can also be used in peek code or rules. So these ensure undo is recorded accordingly 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SimpleUndoAwareList<T> : ListWrapper<IList<T>, T>
    {
        /// <summary>
        /// Provider passed to every UndoManager.Do call; the first constructor takes it from the
        /// UndoAwareList it wraps.
        /// </summary>
        private readonly IUndoManagerProvider provider;

        public SimpleUndoAwareList(UndoAwareList<T> internalList) : base(internalList)
        {
            provider = internalList.Provider;
        }

        public SimpleUndoAwareList(IUndoManagerProvider provider, IList<T> internalList) : base(internalList)
        {
            this.provider = provider;
        }

        public override T this[int index]
        {
            get => base[index];
            set => UndoManager.Do(provider, "update " + Description.Type(typeof(T), true), () => { internalList[index] = value; });
        }

        public override void Add(T item)
        {
            UndoManager.Do(provider, "add " +  Description.Type(typeof(T), true), () => internalList.Add(item));
        }

        public override void Clear()
        {
            UndoManager.Do(provider, "clear " + Description.Type(typeof(T), true), () => internalList.Clear());
        }

        public override bool Remove(T item)
        {
            // Returns whatever UndoManager.Do returns, not the result of internalList.Remove,
            // which the lambda discards.
            return UndoManager.Do(provider, "remove " + Description.Type(typeof(T), true), () => { internalList.Remove(item); });
        }

        public override void Insert(int index, T item)
        {
            UndoManager.Do(provider, "insert " + Description.Type(typeof(T), true), () => internalList.Insert(index,  item));
        }

        public override void RemoveAt(int index)
        {
            UndoManager.Do(provider, "removeAt " + Description.Type(typeof(T), true), () => internalList.RemoveAt(index));
        }
    }
}
