/*
 * Exposes a list of concrete document elements through their SDK interface type, while keeping
 * each element's Container in step with its membership. Items that are added, inserted or assigned
 * have Container set to the owning container. Items that are removed, cleared or overwritten have
 * it reset to null. Incoming items are cast to the element type, so an item from another
 * implementation of TInterface throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public class ModelSdkList<TInterface, TElement, TContainer> :
        IList<TInterface>
        where TElement : class, TInterface, IDocumentObject<TContainer>
        where TContainer : class, IDocumentObject
    {
        /// <summary>
        /// The backing list is wrapped, not copied, so every change made here is a change to that
        /// list.
        /// </summary>
        private readonly IList<TElement> actualList;
        private readonly TContainer container;

        public ModelSdkList(IList<TElement> actualList, TContainer container)
        {
            this.actualList = actualList;
            this.container = container;
        }

        public IEnumerator<TInterface> GetEnumerator()
        {
            return actualList.Cast<TInterface>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)actualList).GetEnumerator();
        }

        public void Add(TInterface item)
        {
            // Null items are stored as they are; only non-null elements are attached to the
            // container.
            var element = (TElement)item;
            if (element != null)
            {
                element.Container = container;
            }

            actualList.Add(element);
        }

        public void Clear()
        {
            // Every element is detached before the list is emptied, so none keeps a container it
            // no longer belongs to.
            actualList.ForEach(e => e.Container = null);
            actualList.Clear();
        }

        public bool Contains(TInterface item)
        {
            return actualList.Contains((TElement)item);
        }

        public void CopyTo(TInterface[] array, int arrayIndex)
        {
            ((ICollection)actualList).CopyTo(array, arrayIndex);
        }

        public bool Remove(TInterface item)
        {
            var element = (TElement)item;
            // The container is cleared only if the element is actually in the list, so removing an
            // unrelated element leaves its container alone.
            if (element != null && actualList.Contains(element))
            {
                element.Container = null;
            }

            return actualList.Remove(element);
        }

        public int Count => actualList.Count;
        public bool IsReadOnly => actualList.IsReadOnly;

        public int IndexOf(TInterface item)
        {
            return actualList.IndexOf((TElement)item);
        }

        public void Insert(int index, TInterface item)
        {
            var element = (TElement)item;
            if (element != null)
            {
                element.Container = container;
            }

            actualList.Insert(index, element);
        }

        public void RemoveAt(int index)
        {
            // For an index at or past Count, no container is touched and the backing list's
            // RemoveAt raises its own exception.
            if (index < actualList.Count)
            {
                actualList[index].Container = null;
            }

            actualList.RemoveAt(index);
        }

        public TInterface this[int index]
        {
            get { return actualList[index]; }
            set
            {
                var element = (TElement)value;
                // The new element is attached first; the old one is detached only if it is a
                // different element, so assigning an element to its own slot keeps its container.
                // Replacing A with B at index 0 sets B's container and clears A's.
                if (element != null)
                {
                    element.Container = container;
                }

                if (index < actualList.Count && actualList[index] != element)
                {
                    actualList[index].Container = null;
                }

                actualList[index] = element;
            }
        }
    }
}
