/*
 * Helpers around running processes. IsCompleted decides when the progress form may close, and Run
 * resolves the runner factory and runs a process. Each Do overload wraps an action as a single
 * untitled step in a new Process and runs it, returning the action's result or whether the run
 * ended without cancellation. A failure in the action is rethrown by the runner to the caller.
 */
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using System.Linq;
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Progress;

public static class ProgressUtil
{
    public static bool IsCompleted(IProcessProgressInfo processProgressInfo)
    {
        // Example: with steps A, B and finalize step F, this is true once F is Finished, or once
        // any step is Failed. With no steps, LastOrDefault gives null and the pattern does not
        // match.
        return (processProgressInfo.IsCancellationRequested)
            || processProgressInfo.AllSteps.LastOrDefault() is { State: StepState.Finished }
            || (processProgressInfo.AllSteps.Any(step => step.State == StepState.Failed));
    }

    public static bool Run(this IProcess process)
    {
        return ServiceLocator.ObsoleteResolve<IProcessRunnerFactory>()
            .Create(process)
            .Run();
    }

    /// <summary>
    /// Cancellation is disabled and Run's result is ignored.
    /// </summary>
    public static void Do(LocalizableString message, [InstantHandle] Action action)
    {
        var process = new Process("Progress", false);
        process.AddStep(string.Empty, false, info =>
        {
            info.ReportMessage(message);
            action();
        });
        Run(process);
    }

    public static T Do<T>(LocalizableString message, [InstantHandle] Func<T> action)
    {
        // Returned as assigned by the action; it keeps its default only if the step never
        // completes the assignment.
        T result = default;
        var process = new Process("Progress", false);
        process.AddStep(string.Empty, false, info =>
        {
            info.ReportMessage(message);
            result = action();
        });
        Run(process);
        return result;
    }

    public static bool Do(bool reportsProgress, bool supportsCancellation, [InstantHandle] Action<IProgressInfo> action)
    {
        // Uses "Progress" as the dialog title.
        return Do("Progress", reportsProgress, supportsCancellation, action);
    }

    public static bool Do(LocalizableString message, bool reportsProgress, bool supportsCancellation, [InstantHandle] Action<IProgressInfo> action)
    {
        var process = new Process(message, supportsCancellation);
        process.AddStep(string.Empty, reportsProgress, action);
        return Run(process);
    }

    public static T Do<T>(bool reportsProgress, bool supportsCancellation, [InstantHandle] Func<IProgressInfo, T> action)
    {
        // If cancellation stops the run before the action assigns a value, the default is returned
        // and Run's result is not exposed.
        T result = default;
        var process = new Process("Progress", supportsCancellation);
        process.AddStep(string.Empty, reportsProgress, info =>
        {
            result = action(info);
        });
        Run(process);
        return result;
    }
}
