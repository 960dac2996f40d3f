/*
 * Switches the undo thread context from the constructing thread to the worker thread when work
 * starts. That switch is disposed when completion is raised.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Undo;

public class UndoDelegatingBackgroundWorker : BackgroundWorker
{
  private readonly int mainThreadId = Environment.CurrentManagedThreadId;
  private IDisposable context;

  protected override void OnDoWork(DoWorkEventArgs e)
  {
    this.context = UndoManagerThreadContext.SwitchContext(this.mainThreadId, Environment.CurrentManagedThreadId);
    base.OnDoWork(e);
  }

  protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
  {
    if (this.context == null)
      throw new InvalidOperationException("Worker completed without initializing undo context switch.");
    this.context.Dispose();
    base.OnRunWorkerCompleted(e);
  }
}
