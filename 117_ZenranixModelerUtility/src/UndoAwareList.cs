/*
 * Wraps a private List so that indexed sets, inserts, removals, moves and clears are recorded as
 * UndoActions on the provider's undo manager. Each of these changes the list first, then returns
 * early when undo is globally disabled or no manager exists, so the change itself still happens.
 * The recorded closures replay by position and captured values, which relies on later actions
 * being undone before earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Undo;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// A wrapper over IList that stores UndoActions.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	public class UndoAwareList<T> : ListWrapper<T>
	{
		private readonly IUndoManagerProvider provider;
		private readonly bool orderIsPurelyVisual;

		/// <summary>
		/// Creates an UndoAwareList.
		/// </summary>
		/// <param name="provider">the provider on which to let undo actions occur.</param>
		public UndoAwareList(IUndoManagerProvider provider, bool orderIsPurelyVisual = false) : base(new List<T>())
		{
		    this.provider = provider ?? throw new ArgumentNullException(nameof(provider));
			this.orderIsPurelyVisual = orderIsPurelyVisual;
		}

		/// <summary>
		/// Creates an UndoAwareList with an initial value.
		/// </summary>
		/// <param name="provider">the provider on which to let undo actions occur.</param>
		/// <param name="initialValue">initial value of this list (will initialvalue not be wrapped in another list).</param>
		public UndoAwareList(IUndoManagerProvider provider, params T[] initialValue) : this(provider, (IEnumerable<T>)initialValue)
		{
		}

		/// <summary>
		/// Creates an UndoAwareList with an initial value.
		/// </summary>
		/// <param name="provider">the provider on which to let undo actions occur.</param>
		/// <param name="initialValue">initial value of this list (is copied).</param>
		public UndoAwareList(IUndoManagerProvider provider, IEnumerable<T> initialValue) : base(new List<T>(initialValue))
		{
			this.provider = provider ?? throw new ArgumentNullException("provider");
		}

		public IUndoManagerProvider Provider { get { return provider; } }

		public IList<T> WrapWithDo()
		{
			return new SimpleUndoAwareList<T>(this);
		}

		public override T this[int index]
		{
			get { return internalList[index]; }
			set
			{
				// The old value is read before assignment so undo can restore it; an out-of-range
				// index throws here, before anything changes or is recorded.
				var oldCopy = internalList[index];
				var valueCopy = value; // getting changes in value message...
				internalList[index] = value;
				if (UndoManager.TotallyDisableUndo)
				{
					return;
				}
				UndoManager undoManager = provider.GetUndoManager();
				undoManager?.AddAction(new UndoAction(() => internalList[index] = valueCopy, () => internalList[index] = oldCopy));
			}
		}

		public override void Insert(int index, T item)
		{
			base.Insert(index, item);
			if (UndoManager.TotallyDisableUndo)
			{
				return;
			}
			UndoManager undoManager = provider.GetUndoManager();
			// Undo removes at the same index, which is correct only if actions recorded after this
			// one have already been undone.
			undoManager?.AddAction(new UndoAction(() => internalList.Insert(index, item), () => internalList.RemoveAt(index)));
		}
		public override void Add(T item)
		{
			// Appending is recorded as an insertion at the old end: with three items, Add records
			// Insert(3, item), and its undo is RemoveAt(3).
			Insert(Count, item);
		}

		public override bool Remove(T item)
		{
			// Only the first element equal to item is removed; a missing item returns false and
			// records nothing.
			int index = EnumerableUtil.IndexOf(internalList, x => x.Equals(item));
			if (index == -1)
			{
				return false;
			}
			RemoveAt(index);
			return true;
		}

		public override void RemoveAt(int index)
		{
			var item = internalList[index];
			internalList.RemoveAt(index);
			if (UndoManager.TotallyDisableUndo)
			{
				return;
			}
			UndoManager undoManager = provider.GetUndoManager();
			undoManager?.AddAction(new UndoAction(() => internalList.RemoveAt(index), () => internalList.Insert(index, item)));
		}

		public void MoveUp(T theItem)
		{
			// IndexOf finds the first occurrence, so with duplicates the first copy is the one
			// moved.
			int oldIndex = internalList.IndexOf(theItem);
			if (oldIndex == -1)
			{
				throw new ArgumentException("item not in list");
			}
			if (oldIndex < 1)
			{
				throw new ArgumentException("item cannot be moved up any further");
			}
			MoveToIndex(theItem, oldIndex - 1);
		}

		public void MoveDown(T theItem)
		{
			int oldIndex = internalList.IndexOf(theItem);
			if (oldIndex == -1)
			{
				throw new ArgumentException("item not in list");
			}
			if (oldIndex >= internalList.Count - 1)
			{
				throw new ArgumentException("item cannot be moved down any further");
			}
			MoveToIndex(theItem, oldIndex + 1);
		}

		public void MoveToIndex(T theItem, int newIndex)
		{
			// newIndex is checked against the count before removal, so it names a final position
			// in 0..Count-1.
			if (newIndex < 0 || newIndex >= internalList.Count)
			{
				throw new ArgumentOutOfRangeException("newIndex");
			}
			var index = internalList.IndexOf(theItem);
			if (index == -1)
			{
				throw new ArgumentException("item not in list");
			}

			// Example: with [a,b,c,d], MoveToIndex(a, 2) removes index 0 to give [b,c,d], then
			// inserts at 2 to give [b,c,a,d]; undo takes element 2 out and reinserts it at 0.
			internalList.RemoveAt(index);
			internalList.Insert(newIndex, theItem);
			if (UndoManager.TotallyDisableUndo)
			{
				return;
			}
			UndoManager undoManager = provider.GetUndoManager();
			// Both closures work by position, not by item, and only this action passes
			// orderIsPurelyVisual, which lists built from an initial value leave false.
			undoManager?.AddAction(new UndoAction(() =>
				{
					var temp = internalList[index];
					internalList.RemoveAt(index);
					internalList.Insert(newIndex, temp);
				},
				() =>
				{
					var temp = internalList[newIndex];
					internalList.RemoveAt(newIndex);
					internalList.Insert(index, temp);
				},
				orderIsPurelyVisual));
		}

		public override void Clear()
		{
			if (UndoManager.TotallyDisableUndo)
			{
				internalList.Clear();
				return;
			}
			// The snapshot is taken only when undo may be recorded; undo clears the list and
			// refills it in the original order.
			var oldList = internalList.ToList();
			internalList.Clear();
		    UndoManager undoManager = provider.GetUndoManager();
		    undoManager?.AddAction(new UndoAction(() => internalList.Clear(), () =>
		    {
		        internalList.Clear();
		        foreach (var item in oldList)
		        {
		            internalList.Add(item);
		        }
		    }));
		}
	}
}
