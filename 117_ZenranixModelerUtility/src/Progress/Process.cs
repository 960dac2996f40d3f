/*
 * Collects the steps of a titled, optionally cancellable job in the order they are added, keeping
 * ordinary steps and finalize steps in separate lists.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress;

public class Process(LocalizableString title, bool allowCancel = true): IProcess
{
    /// <summary>
    /// Ordinary steps receive an IProgressInfo while finalize steps only get IReportProgress, which
    /// is why the two kinds are stored apart.
    /// </summary>
    private readonly List<Step> steps = [];
    private readonly List<FinalizeStep> finalSteps = [];

    public LocalizableString Title { get; } = title;

    public bool AllowCancel { get; } = allowCancel;

    public IEnumerable<Step> Steps => EnumerableUtil.ReadOnly(this.steps);

    public IEnumerable<FinalizeStep> FinalizeSteps => EnumerableUtil.ReadOnly(this.finalSteps);

    public void AddStep(LocalizableString title, bool reportsProgress, System.Action<IProgressInfo> action) => this.steps.Add(new Step(title, reportsProgress, action));

    public void AddFinalizeStep(LocalizableString title, bool reportsProgress, System.Action<IReportProgress> action) => this.finalSteps.Add(new FinalizeStep(title, reportsProgress, action));
}
