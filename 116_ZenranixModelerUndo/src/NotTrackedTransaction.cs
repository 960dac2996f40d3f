/*
 * Serves as the transaction returned while the undo manager is not tracking changes. Commit and
 * rollback record nothing: each only checks that tracking is still off, then releases the
 * exclusive lock when one was handed in.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Undo;

internal class NotTrackedTransaction : IUndoTransaction
{
  private UndoManager undoManager;
  private IDisposable exclusiveLock;

  public NotTrackedTransaction(UndoManager undoManager, IDisposable exclusiveLock)
  {
    this.undoManager = undoManager;
    this.exclusiveLock = exclusiveLock;
  }

  public bool Commit()
  {
    Validate.Precondition(!this.undoManager.IsTrackingChanges, "UndoManager state changed between begin and commit of transaction.");
    this.exclusiveLock?.Dispose();
    return true;
  }

  public void Rollback()
  {
    Validate.Precondition(!this.undoManager.IsTrackingChanges, "UndoManager state changed between begin and rollback of transaction.");
    this.exclusiveLock?.Dispose();
  }
}
