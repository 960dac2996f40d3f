/*
 * Pairs a title and a progress flag with an action, and runs the action with a progress object of
 * the step's declared type. Step and FinalizeStep fix that type to IProgressInfo and
 * IReportProgress.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress;

public abstract class StepBase<TProgressInfo>(LocalizableString title, bool reportsProgress, Action<TProgressInfo> action) : IStep
    where TProgressInfo : IReportProgress
{
    public LocalizableString Title { get; } = title;
    public bool ReportsProgress { get; } = reportsProgress;
    public StepState State { get; set; } = StepState.Pending;

    public void Run(TProgressInfo info) => action(info);

    /// <summary>
    /// The untyped IStep entry point casts its argument, so passing an object of another type
    /// throws InvalidCastException.
    /// </summary>
    void IStep.Run(object progressInfo) => Run((TProgressInfo)progressInfo);
}

public class Step(LocalizableString title, bool reportsProgress, Action<IProgressInfo> action) : StepBase<IProgressInfo>(title, reportsProgress, action);

public class FinalizeStep(LocalizableString title, bool reportsProgress, Action<IReportProgress> action) : StepBase<IReportProgress>(title, reportsProgress, action);
