/*
 * Wraps an action so that, when run on another thread, it executes inside
 * UndoManagerThreadContext.SwitchContext from the creating thread's id.
 */
using System;

namespace Zenranix.Modeler.Undo;

public static class UndoDelegatingAction
{
  public static Action Wrap(Action action)
  {
    int outerThreadId = Environment.CurrentManagedThreadId;
    return () =>
    {
      int currentThreadId = Environment.CurrentManagedThreadId;
      using (outerThreadId != currentThreadId ? UndoManagerThreadContext.SwitchContext(outerThreadId, currentThreadId) : null)
        action();
    };
  }
}
