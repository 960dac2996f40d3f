/*
 * Each mutation is applied to the inner list at once. When the provider's undo manager exists and
 * is not in just-do, a do/undo pair is also recorded. The pair replays the change directly on
 * internalList, not through the overridden members, so undo and redo never record new actions. A
 * move is recorded as one action, flagged with orderIsPurelyVisual.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Undo;

namespace Zenranix.Modeler.Undo;

[Serializable]
[DebuggerDisplay("Count = {Count}")]
public class UndoAwareList<T> : ListWrapper<T>
{
  private readonly IUndoManagerProvider provider;

  public IUndoManagerProvider Provider => this.provider;

  /// <summary>
  /// When true, recorded moves are marked purely visual, so a group made only of such moves reports
  /// OnlyVisualChanges.
  /// </summary>
  private readonly bool orderIsPurelyVisual;

  public UndoAwareList(IUndoManagerProvider provider) : base(new List<T>()) => this.provider = provider ?? throw new ArgumentNullException(nameof (provider));

  /// <summary>
  /// With orderIsPurelyVisual, a move is recorded as a change that only affects presentation.
  /// </summary>
  public UndoAwareList(IUndoManagerProvider provider, bool orderIsPurelyVisual) : this(provider) => this.orderIsPurelyVisual = orderIsPurelyVisual;

  public UndoAwareList(IUndoManagerProvider provider, params T[] initialValue) : this(provider, (IEnumerable<T>) initialValue)
  {
  }

  public UndoAwareList(IUndoManagerProvider provider, IEnumerable<T> initialValue) : base(new List<T>(initialValue)) => this.provider = provider ?? throw new ArgumentNullException(nameof (provider));

  public IList<T> WrapWithDo() => new SimpleUndoAwareList<T>(this.provider, this);

  public override T this[int index]
  {
    get => this.internalList[index];
    set
    {
      // Both values are captured before the write, so undo restores the previous element and redo
      // reapplies this one at the same index.
      T oldCopy = this.internalList[index];
      T valueCopy = value;
      this.internalList[index] = value;
      this.GetUndoManager()?.AddAction(() => this.internalList[index] = valueCopy, () => this.internalList[index] = oldCopy);
    }
  }

  public override void Insert(int index, T item)
  {
    base.Insert(index, item);
    this.GetUndoManager()?.AddAction(() => this.internalList.Insert(index, item), () => this.internalList.RemoveAt(index));
  }

  public override void Add(T item) => this.Insert(this.Count, item);

  public override bool Remove(T item)
  {
    // Equality goes through object.Equals and takes the first match, so with duplicates only the
    // earliest equal element is removed and recorded.
    int num = this.internalList.IndexOf(x => object.Equals(x, item));
    if (num == -1)
      return false;
    this.RemoveAt(num);
    return true;
  }

  public override void RemoveAt(int index)
  {
    T item = this.internalList[index];
    this.internalList.RemoveAt(index);
    this.GetUndoManager()?.AddAction(() => this.internalList.RemoveAt(index), () => this.internalList.Insert(index, item));
  }

  public void MoveUp(T theItem)
  {
    int index = this.internalList.IndexOf(theItem);
    if (index == -1)
      throw new ArgumentException("item not in list");
    if (index < 1)
      throw new ArgumentException("item cannot be moved up any further");
    this.MoveToIndex(theItem, index - 1);
  }

  public void MoveDown(T theItem)
  {
    int index = this.internalList.IndexOf(theItem);
    if (index == -1)
      throw new ArgumentException("item not in list");
    if (index >= this.internalList.Count - 1)
      throw new ArgumentException("item cannot be moved down any further");
    this.MoveToIndex(theItem, index + 1);
  }

  public void MoveToIndex(T theItem, int newIndex)
  {
    if (newIndex < 0 || newIndex >= this.internalList.Count)
      throw new ArgumentOutOfRangeException(nameof (newIndex));
    int index = this.internalList.IndexOf(theItem);
    if (index == -1)
      throw new ArgumentException("item not in list");
    // Example: for [A,B,C], MoveToIndex(A,2) removes index 0 to give [B,C], then inserts at 2 to
    // give [B,C,A]; undo takes the element at 2 and reinserts it at 0, and redo moves the element
    // at 0 back to 2.
    this.internalList.RemoveAt(index);
    this.internalList.Insert(newIndex, theItem);
    this.GetUndoManager()?.AddAction(new UndoAction(() =>
    {
      T obj = this.internalList[index];
      this.internalList.RemoveAt(index);
      this.internalList.Insert(newIndex, obj);
    }, () =>
    {
      T obj = this.internalList[newIndex];
      this.internalList.RemoveAt(newIndex);
      this.internalList.Insert(index, obj);
    }, this.orderIsPurelyVisual));
  }

  /// <summary>
  /// Removes every item that matches, each removal recorded like Remove; returns how many went.
  /// </summary>
  public int RemoveAll(Predicate<T> match)
  {
    // Matches are copied out first because removing while enumerating would break the enumeration.
    // Each Remove then deletes the first element equal to its item.
    var removed = this.Where(item => match(item)).ToList();
    foreach (T item in removed)
      this.Remove(item);
    return removed.Count;
  }

  public override void Clear()
  {
    UndoManager undoManager = this.GetUndoManager();
    if (undoManager != null)
    {
      // A snapshot is taken before clearing so undo can rebuild the original order; redo just
      // clears again.
      ImmutableArray<T> oldList = this.internalList.ToImmutableArray();
      undoManager.AddAction(() => this.internalList.Clear(), () =>
      {
        this.internalList.Clear();
        foreach (T obj in oldList)
          this.internalList.Add(obj);
      });
    }
    this.internalList.Clear();
  }

  /// <summary>
  /// Returns null without a manager or inside just-do, so mutations made in JustDo change the list
  /// without recording anything.
  /// </summary>
  private UndoManager GetUndoManager()
  {
    UndoManager undoManager = this.provider.GetUndoManager();
    return undoManager != null && !undoManager.InJustDo ? undoManager : null;
  }
}
