/*
 * Presents a list of concrete elements as a list of their SDK interface, and keeps each element's
 * Container in step. Adding, inserting or setting an element points its container at this list's
 * owner. Removing, clearing or replacing an element sets its container to null. Items are cast to
 * TElement, so an interface object of another class throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public class ModelSdkList<TInterface, TElement, TContainer> : IList<TInterface>
		where TElement : class, IDocumentObject<TContainer>, TInterface
		where TContainer : class, IDocumentObject
	{
		private readonly IList<TElement> actualList;
		private readonly TContainer container;

		public ModelSdkList(IList<TElement> actualList, TContainer container)
		{
			this.actualList = actualList;
			this.container = container;
		}

		public IEnumerator<TInterface> GetEnumerator() => actualList.Cast<TInterface>().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => actualList.GetEnumerator();

		public void Add(TInterface item)
		{
			// A null item passes the cast and is stored as it is, with no container to set.
			var e = (TElement)item;
			if (e != null)
				e.Container = container;
			actualList.Add(e);
		}

		public void Clear()
		{
			actualList.ForEach(e => e.Container = null!);
			actualList.Clear();
		}

		public bool Contains(TInterface item) => actualList.Contains((TElement)item);

		public void CopyTo(TInterface[] array, int arrayIndex) => ((ICollection)actualList).CopyTo(array, arrayIndex);

		public bool Remove(TInterface item)
		{
			var itemToRemove = (TElement)item;
			var removed = actualList.Remove(itemToRemove);
			if (removed && itemToRemove != null)
				itemToRemove.Container = null!;
			return removed;
		}

		public int Count => actualList.Count;

		public bool IsReadOnly => actualList.IsReadOnly;

		public int IndexOf(TInterface item) => actualList.IndexOf((TElement)item);

		public void Insert(int index, TInterface item)
		{
			var e = (TElement)item;
			if (e != null)
				e.Container = container;
			actualList.Insert(index, e);
		}

		public void RemoveAt(int index)
		{
			// The bounds check only skips detaching. An out-of-range index still throws from
			// actualList.RemoveAt.
			if (index < actualList.Count)
				actualList[index].Container = null!;
			actualList.RemoveAt(index);
		}

		public TInterface this[int index]
		{
			get => actualList[index];
			set
			{
				var e = (TElement)value;
				if (e != null)
					e.Container = container;
				// Setting the same element again keeps its container. For example, with [a, b],
				// setting this[1] = a attaches a, detaches b and leaves [a, a].
				if (index < actualList.Count && actualList[index] != e)
					actualList[index].Container = null!;
				actualList[index] = e;
			}
		}
	}
}
