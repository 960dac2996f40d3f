using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Progress {
  /// <summary>
  /// Class that delegates every method to the underlying process. Subclasses can override a subset of the methods 
  /// to modify behavior.
  /// </summary>
  public abstract class ProcessWrapper: IProcess {
    /// <summary>
    /// Only AddStep can be overridden; Title, AllowCancel and Steps always come from the wrapped
    /// process.
    /// </summary>
    private readonly IProcess process;

    /// <summary>
    /// process is not checked for null, so a null process fails on first use.
    /// </summary>
    protected ProcessWrapper(IProcess process) {
      this.process = process;
    }

    protected IProcess Process {
      get { return process; }
    }

    public string Title {
      get { return process.Title; }
    }
    public bool AllowCancel {
      get { return process.AllowCancel; }
    }
    public IEnumerable<Step> Steps {
      get { return process.Steps; }
    }

    public virtual void AddStep(string title, bool reportsProgress, Action<IProgressInfo> action) {
      process.AddStep(title, reportsProgress, action);
    }
  }
}
