/*
 * Binds one UndoGroup to its place on the manager's transaction stack. Commit and rollback call
 * back into the manager under its monitor lock, taking a short lock when none was held since the
 * transaction began.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Undo;

internal class UndoTransaction : IUndoTransaction
{
  private readonly UndoManager manager;
  private readonly IDisposable exclusiveLock;

  internal UndoGroup UndoGroup { get; }

  internal UndoTransaction(UndoManager manager, IDisposable exclusiveLock, UndoGroup undoGroup)
  {
    this.manager = manager;
    this.exclusiveLock = exclusiveLock;
    this.UndoGroup = undoGroup;
  }

  public bool Commit()
  {
    CommitResult commitResult;
    using (this.exclusiveLock == null ? this.manager.Lock() : null)
      commitResult = this.manager.CommitTransaction(this);
    // A rejected commit leaves the transaction on the stack and keeps its lock held, so the caller
    // can still roll it back.
    if (commitResult == CommitResult.Rejected)
      return false;
    if (this.exclusiveLock != null)
      this.exclusiveLock.Dispose();
    // Merged nested groups raise nothing here; AfterCommit fires only for the outermost commit,
    // after the lock is released.
    if (commitResult == CommitResult.Committed)
      this.manager.RaiseAfterCommit(this.UndoGroup.OnlyVisualChanges, this.UndoGroup.Source);
    return true;
  }

  public void Rollback()
  {
    using (this.exclusiveLock ?? this.manager.Lock())
      this.manager.RollbackTransaction(this);
  }
}
