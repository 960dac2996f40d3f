/*
 * Base for decorators of IProcess: every member forwards to the wrapped process. Only the two Add
 * methods are virtual, so a subclass can intercept step registration while reads still come from
 * the inner process.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress;

public abstract class ProcessWrapper(IProcess process) : IProcess
{
    protected IProcess Process { get; } = process;

    public LocalizableString Title => this.Process.Title;

    public bool AllowCancel => this.Process.AllowCancel;

    public IEnumerable<Step> Steps => this.Process.Steps;

    public IEnumerable<FinalizeStep> FinalizeSteps => this.Process.FinalizeSteps;

    /// <summary>
    /// An override that does not call this base method leaves the step out of Steps, because Steps
    /// is read from the wrapped process.
    /// </summary>
    public virtual void AddStep(LocalizableString title, bool reportsProgress, System.Action<IProgressInfo> action) => this.Process.AddStep(title, reportsProgress, action);

    public virtual void AddFinalizeStep(LocalizableString title, bool reportsProgress, System.Action<IReportProgress> action) => this.Process.AddFinalizeStep(title, reportsProgress, action);
}
