/*
 * Runs a process's steps on a background worker while a progress form is shown on the UI thread.
 * It returns true unless the run ended cancelled, and rethrows a step's failure to the caller. Run
 * calls Start and then OpenProgressDialog inside one UI-thread Invoke. The code after Show logs
 * that the form was closed, and the worker's completion handler is what closes it, so Run's later
 * checks see the worker's results. The worker runs the ordinary steps in order, marks any steps it
 * did not reach as cancelled, runs the finalize steps and records the cancellation outcome. Steps
 * report messages and percentages through this same object, and the progress form reads them from
 * it.
 */
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Zenranix.Modeler.UIFramework.Progress;

public class ProcessRunner : IProcessRunner, IProcessProgressInfo, IProgressInfo, IReportProgress
{
    private readonly ILogger logger;
    private IStep currentStep;
    /// <summary>
    /// Set by the completion handler from the worker's error, then rethrown by Run on the calling
    /// thread with its original stack trace.
    /// </summary>
    private ExceptionDispatchInfo capturedException;
    /// <summary>
    /// Snapshot taken at the end of the worker, because the completion handler resets
    /// CancellationToken to None, after which IsCancellationRequested reads false.
    /// </summary>
    private bool isCancelled;
    /// <summary>
    /// Refresh does nothing until this is set just before the form is shown.
    /// </summary>
    private bool progressFormShown;
    private CancellationTokenSource cancellationTokenSource;

    public ProcessRunner(ILogManager logManager, IProcess process)
    {
        logger = logManager.GetCurrentClassLogger();
        Process = process;
    }

    public IProcess Process { get; }

    /// <summary>
    /// Must be assigned before Run; the factory does this right after construction.
    /// </summary>
    public IProgressForm ProgressForm { private get; set; }

    public CancellationToken CancellationToken { get; private set; }

    public bool IsCancellationRequested => CancellationToken.IsCancellationRequested;

    public bool CancellationPending => IsCancellationRequested;

    /// <summary>
    /// Assigning false does nothing; a requested cancellation cannot be withdrawn.
    /// </summary>
    public bool Cancelled { get => IsCancellationRequested; set { if (value) RequestCancellation(); } }

    public bool ReportsProgress => currentStep?.ReportsProgress == true;

    public LocalizableString Title => Process?.Title ?? LocalizableString.Empty;

    /// <summary>
    /// Ordinary steps first, then finalize steps, which is the order the progress grid lists them
    /// in.
    /// </summary>
    public IEnumerable<IStep> AllSteps => Process is null ? Array.Empty<IStep>() : Process.Steps.Concat<IStep>(Process.FinalizeSteps);

    public LocalizableString ProgressMessage { get; private set; }

    public int ProgressPercentage { get; private set; }

    public bool AllowCancel => Process?.AllowCancel == true;

    public void ReportMessage(LocalizableString message)
    {
        ValidateMore.LocalizableStringArgument(message, nameof(message));

        // Long messages are cut to 1001 characters with an ellipsis before they are shown.
        message = message.TruncateWithEllipsis(1001);

        ProgressMessage = message;

        Refresh();
    }

    public void ReportProgress(long current, long total)
    {
        // Computed in long arithmetic before the cast, e.g. current 50, total 200 gives 5000 / 200
        // = 25; a total of 0 or less gives 0.
        ProgressPercentage = total < 1 ? 0 : (int)((100 * current) / total);

        ProgressForm.UpdateProgress(ProgressPercentage);
    }

    public void RequestCancellation()
    {
        var stepTitle = GetStepTitleForLog(currentStep);
        logger.Info("Received a process cancellation request during step '" + stepTitle + "'");

        // Steps observe this through CancellationToken; a step that checks it stops early.
        cancellationTokenSource.Cancel();

        Refresh();
    }

    public void ThrowIfCancellationRequested()
    {
        CancellationToken.ThrowIfCancellationRequested();
    }

    public bool Run()
    {
        // Set initial progress message and reset it after cancellation
        ProgressMessage = "Initializing...";
        ProgressPercentage = 0;

        Application.Instance.Invoke(UndoDelegatingAction.Wrap(() =>
        {
            // Start comes first so the worker is already running when the form is shown.
            Start();
            OpenProgressDialog();
        }));

        // The first step not yet Finished is where the run stopped; if every step finished, the
        // log shows "(unknown)".
        var stepTitle = GetStepTitleForLog(Process.Steps.FirstOrDefault(step => step.State != StepState.Finished));

        if (capturedException != null)
        {
            logger.InfoException("An exception occurred during step '" + stepTitle + "'", capturedException.SourceException);
            capturedException.Throw();
        }

        if (isCancelled)
        {
            logger.Info("The cancelled process has finished - cancellation happened during step '" + stepTitle + "'");
        }

        return !isCancelled;
    }

    private void Start()
    {
        logger.Debug("Starting background worker");

        capturedException = null;

        // Each run gets a fresh token source, which the completion handler disposes again.
        cancellationTokenSource?.Dispose();
        cancellationTokenSource = new CancellationTokenSource();
        CancellationToken = cancellationTokenSource.Token;

        // Both handlers are attached before RunWorkerAsync so completion cannot be missed.
        var worker = new UndoDelegatingBackgroundWorker();
        worker.DoWork += OnDoWork;
        worker.RunWorkerCompleted += OnRunWorkerCompleted;
        worker.RunWorkerAsync();

        logger.Debug("Finished starting background worker");
    }

    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        logger.Debug("Starting execution of steps");
        try
        {
            foreach (var step in Process.Steps)
            {
                currentStep = step;
                RunStep(step);

                // Checked after each step, so a step that ignores the token still runs to the end;
                // it is then relabelled Cancelled although RunStep marked it Finished.
                if (IsCancellationRequested)
                {
                    step.State = StepState.Cancelled; // So that the progress dialog shows it as cancelled instead of being stuck as running
                    break;
                }
            }
        }
        catch (OperationCanceledException)
        {
            currentStep.State = StepState.Cancelled; // So that the progress dialog shows it as cancelled instead of being stuck as running
        }
        catch (AggregateException ex) when (ex.InnerExceptions.Any(ex => ex is OperationCanceledException))
        {
            currentStep.State = StepState.Cancelled; // So that the progress dialog shows it as cancelled instead of being stuck as running
        }
        finally
        {
            // Once one step stops the process, all remaining pending steps go into the state of StepState.Cancelled before the finalize steps run
            Process.Steps.Where(step => step.State == StepState.Pending).ForEach(step => step.State = StepState.Cancelled);
            // Finalize steps run inside finally, so they also run after cancellation or after an
            // ordinary step throws; any other exception then reaches RunWorkerCompleted as
            // e.Error.
            foreach (var step in Process.FinalizeSteps)
            {
                currentStep = step;
                RunStep(step);
            }
            isCancelled = IsCancellationRequested;
        }

        logger.Debug("Finished execution of steps");
        logger.Debug("Start refreshing progress form");
        // Passing true skips this refresh when the current step does not report progress.
        Refresh(true);
        logger.Debug("Finished refreshing progress form");
    }

    private void OpenProgressDialog()
    {
        logger.Debug("Showing progress form");
        progressFormShown = true;
        ProgressForm.Show();
        logger.Debug("Progress form was closed");
    }

    private void CloseProgressDialog()
    {
        logger.Debug("Closing progress form");
        ProgressForm.Close();
        logger.Debug("Closing progress form completed");
    }

    private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        logger.Debug("Starting background worker completion handler");
        if (e.Error != null)
        {
            logger.Debug("Capturing errors");
            // Stored rather than thrown here, so Run can rethrow it after the form has closed.
            capturedException = ExceptionDispatchInfo.Capture(e.Error);

            if (currentStep != null)
            {
                // Make sure the status of the step is updated to show that it failed
                currentStep.State = StepState.Failed;
            }
            logger.Debug("Finished capturing errors");
        }

        // Closing the form lets the Show call inside Run return.
        CloseProgressDialog();

        CancellationToken = CancellationToken.None;

        // An exception can cause this completion handler to run more than once, and Dispose() can only be called once on the CancellationTokenSource
        cancellationTokenSource?.Dispose();
        cancellationTokenSource = null;

        logger.Debug("Finished background worker completion handler");
    }

    private void RunStep(IStep step)
    {
        // If step.Run throws, the state stays Running until the catch blocks or the completion
        // handler set it to Cancelled or Failed.
        step.State = StepState.Running;
        logger.Debug("Start refreshing progress form for step '" + step.Title.OriginalValue + "'");
        Refresh();
        logger.Debug("Finished refreshing progress form for step '" + step.Title.OriginalValue + "'");
        logger.Debug("Start executing step '" + step.Title.OriginalValue + "'");
        step.Run(this);
        logger.Debug("Finished executing step '" + step.Title.OriginalValue + "'");
        step.State = StepState.Finished;
    }

    private void Refresh(bool finishedExecution = false)
    {
        if (!progressFormShown || (finishedExecution && !ReportsProgress))
            return;

        ProgressForm.Refresh();
    }

    private static string GetStepTitleForLog(IStep step)
    {
        // Used by the log lines, with "(unknown)" when there is no step.
        return step?.Title.OriginalValue ?? "(unknown)";
    }
}
