/*
 * Holds one transaction's undo actions together with its description, source and modified flag.
 * Redo replays them in recorded order and undo runs them last to first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Undo;

internal class UndoGroup
{
  private readonly List<UndoAction> actions;
  private readonly LocalizableString description;

  internal UndoGroup(LocalizableString description, bool isModified, ChangeSource source)
  {
    this.actions = new List<UndoAction>();
    this.description = description;
    this.Source = source;
    this.IsModified = isModified;
  }

  internal bool IsEmpty => this.actions.Count == 0;

  internal int Size => this.actions.Count;

  internal ChangeSource Source { get; }

  public bool IsModified { get; set; }

  /// <summary>
  /// An empty group counts as purely visual, since All is true on no elements.
  /// </summary>
  public bool OnlyVisualChanges => this.actions.All<UndoAction>(a => a.PurelyVisual);

  internal void Redo()
  {
    foreach (UndoAction action in this.actions)
      action.Redo();
  }

  internal void Undo()
  {
    // Reverse order matters: after inserting X at 0 and then setting index 0 to Y, the set must be
    // undone before the insert. In forward order the removal would drop Y and the set would
    // overwrite the next element.
    for (int index = this.actions.Count - 1; index >= 0; --index)
      this.actions[index].Undo();
  }

  internal void Add(UndoAction undoAction) => this.actions.Add(undoAction);

  internal void AddGroup(UndoGroup otherUndoGroup) => this.actions.AddRange(otherUndoGroup.actions);

  internal LocalizableString Description => this.description;
}
