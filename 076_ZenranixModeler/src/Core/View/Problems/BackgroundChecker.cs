/*
 * Debounces automatic checks of the open project and keeps the latest problems found. Opening a
 * project, structure changes, non-visual document edits and ITriggerChecks requests all go through
 * StopChecking(restart: true). That call cancels any running check and restarts the delay timer.
 * When the timer elapses, or Check() is called while it is pending, StartCheckingIfQueued builds a
 * chain: raise start, run the check through the runner, then OnCheckComplete stores Problems and
 * resets the status bar. The timer's Enabled flag marks a check as queued. lockObj guards the
 * timer, cancellation and checkingTask.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ExceptionHandling;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Core.View.Problems
{
    [Service]
    internal class BackgroundChecker : IBackgroundChecker
    {
        private readonly object lockObj = new object();

        private readonly IBackgroundCheckRunner backgroundCheckRunner;
        private readonly IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager;
        private readonly IMainWindowManager mainWindowManager;

        private readonly ILogger logger;

        /// <summary>
        /// While Enabled, a check is queued. Stop followed by Start restarts the countdown, which
        /// gives the debounce.
        /// </summary>
        private readonly System.Timers.Timer autoCheckDelayTimer;
        /// <summary>
        /// Belongs to the most recently started check and is replaced on each start.
        /// </summary>
        private CancellationTokenSource cancellation;
        /// <summary>
        /// Forwards the latest external caller's token into cancellation.
        /// </summary>
        private CancellationTokenRegistration externalCancellation;
        private Task checkingTask;
        private IProject currentProject;

        public BackgroundChecker(
            IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager,
            IBackgroundCheckRunner backgroundCheckRunner,
            IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager,
            IMainWindowManager mainWindowManager,
            ILogManager logManager,
            System.Collections.Generic.IEnumerable<ITriggerChecks> triggerChecks)
        {
            this.backgroundCheckRunner = backgroundCheckRunner;
            this.consistencyErrorAnalyticsEventManager = consistencyErrorAnalyticsEventManager;
            this.mainWindowManager = mainWindowManager;

            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosed += OnProjectClosed;
            projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;

            foreach (var triggerCheck in triggerChecks)
                triggerCheck.CheckNeeded += OnCheckNeeded;

            autoCheckDelayTimer = new System.Timers.Timer();
            autoCheckDelayTimer.Elapsed += OnAutoCheckDelayElapsed;
            autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
            modelerSettingsManager.Settings.AutoCheckDelayChanged += () => autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
            logger = logManager.GetCurrentClassLogger();
        }

        public event Action CheckStarted;

        public event Action CheckStopped;

        public IProblems Problems { get; private set; }

        private void OnAutoCheckDelayElapsed(object sender, EventArgs e)
        {
            logger.Debug("Auto-check delay elapsed");
            // This runs on a timer thread, so no caller token exists.
            StartCheckingIfQueued(CancellationToken.None);
        }

        private void OnProjectOpened(IProject project, bool isNewProject)
        {
            logger.Debug($"Project opened (autoCheckDelayTimer.Interval = {autoCheckDelayTimer.Interval})");
            currentProject = project;
            RestartTimer();
        }

        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            currentProject = null;
        }

        private void OnDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            // Visual-only edits leave the timer and any running check alone.
            if (!args.OnlyVisualChanges)
                RestartTimer();
        }

        private void OnAfterProjectStructureChanged()
        {
            RestartTimer();
        }

        private void OnCheckNeeded()
        {
            RestartTimer();
        }

        private void RaiseCheckStarted()
        {
            UpdateStatus(isBusy: true, updateText: true);
            CheckStarted?.Invoke();
        }

        private void RaiseCheckStopped()
        {
            CheckStopped?.Invoke();
        }

        public IProblems Check()
        {
            return Check(CancellationToken.None);
        }

        /// <summary>
        /// If a check is queued, it starts now and this call waits for it. Otherwise it waits for
        /// the running check, if any. A null task skips the wait and returns the current Problems.
        /// </summary>
        public IProblems Check(CancellationToken cancellationToken)
        {
            StartCheckingIfQueued(cancellationToken)?.Wait(cancellationToken);
            return Problems;
        }

        /// <summary>
        /// Unlike the restart path, this clears Problems and also shuts down the check thread.
        /// </summary>
        public void StopChecking()
        {
            StopChecking(restart: false);
            backgroundCheckRunner.Stop();
        }

        /// <summary>
        /// Restarts the timer for the internal auto-check delay
        /// </summary>
        private void RestartTimer()
        {
            StopChecking(restart: true);
        }

        /// <summary>
        /// Stops all checking
        /// </summary>
        /// <param name="restart">Restart the auto-check timer after stopping the checking</param>
        private void StopChecking(bool restart)
        {
            logger.Debug($"Stop checking (restart = {restart})");
            lock (lockObj)
            {
                autoCheckDelayTimer.Stop();
                cancellation?.Cancel();
                checkingTask = null;
                cancellation = null;
                if (restart)
                {
                    logger.Debug("Stop checking: Start autoCheckDelayTimer");
                    autoCheckDelayTimer.Start();
                    return;
                }

                logger.Debug("Stop checking: set Problems to null");
                Problems = null;
            }
        }

        /// <summary>
        /// Returns the new chain. When nothing is queued, it returns the existing checkingTask,
        /// which may be null.
        /// </summary>
        private Task StartCheckingIfQueued(CancellationToken externalCancellationToken)
        {
            logger.Debug("Start checking: acquiring lock");
            Task task;
            Task newCheckingTask;
            lock (lockObj)
            {
                logger.Debug("Start checking: acquired lock");
                if (!autoCheckDelayTimer.Enabled)
                {
                    logger.Debug("Start checking: autoCheckDelayTimer is not enabled, returning existing checking task");
                    // Check() may cancelled at a later time by the calling task
                    if (externalCancellationToken != CancellationToken.None)
                    {
                        // The previous registration is disposed, so only the newest caller's token
                        // can cancel the check.
                        externalCancellation.Dispose();
                        externalCancellation = externalCancellationToken.Register(() =>
                        {
                            cancellation?.Cancel();
                        });
                    }
                    return checkingTask;
                }

                logger.Debug("Start checking: autoCheckDelayTimer is enabled, cancelling old checking task");
                autoCheckDelayTimer.Stop();
                // The old check is cancelled before its source is disposed and replaced, so it
                // cannot keep running unnoticed.
                cancellation?.Cancel();
                cancellation?.Dispose();

                logger.Debug("Start checking: creating new cancellation token");
                cancellation = new CancellationTokenSource();
                if (externalCancellationToken != CancellationToken.None)
                {
                    externalCancellation.Dispose();
                    externalCancellation = externalCancellationToken.Register(() =>
                    {
                        cancellation?.Cancel();
                    });
                }
                var cancellationToken = cancellation.Token;

                logger.Debug("Start checking: creating new checking task");
                // The first task is created unstarted inside the lock and started after the lock
                // is released. This keeps RaiseCheckStarted and its UI calls outside the lock.
                task = new Task(RaiseCheckStarted);
                // If the token is cancelled before the runner starts, the continuation is
                // cancelled and the runner never runs. OnCheckComplete uses
                // CancellationToken.None, so it runs in every outcome and the progress indicator
                // is always hidden. currentProject is read when the continuation runs, not when
                // the chain is built.
                newCheckingTask = checkingTask = task.ContinueWith(_ => backgroundCheckRunner.Start(currentProject, cancellationToken), cancellationToken)
                                                     .Unwrap()
                                                     .ContinueWith(OnCheckComplete, CancellationToken.None,
                                                                   TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
            }
            logger.Debug("Start checking: starting new checking task");
            task.Start();
            return newCheckingTask;
        }

        /// <summary>
        /// A cancelled check hides the progress indicator but keeps the status text and Problems.
        /// It also does not raise CheckStopped.
        /// </summary>
        private void OnCheckComplete(Task<IProblems> result)
        {
            logger.Debug("Check complete");
            UpdateStatus(isBusy: false, updateText: !result.IsCanceled);

            if (result.IsCanceled)
            {
                logger.Debug("Check complete: task was cancelled, returning");
                return;
            }

            // A faulted check, for example after the runner's third failure, sets Problems to
            // null.
            Problems = result.Status == TaskStatus.RanToCompletion ? result.Result : null;

            logger.Debug($"Check complete: Problems is {(Problems == null ? "" : "not ")}null");
            RaiseCheckStopped();

            if (Problems != null)
                consistencyErrorAnalyticsEventManager.RegisterConsistencyErrorStatus(Problems);

            if (result.IsFaulted)
            {
                logger.DebugException("Check complete: Task failed with an exception", result.Exception);
                ExceptionHandler.HandleUnhandledException(result.Exception, checkIsBeingCancelled: true);
            }
        }

        /// <summary>
        /// On completion the status text is reset only when updateText is true, which
        /// OnCheckComplete passes for checks that were not cancelled.
        /// </summary>
        private void UpdateStatus(bool isBusy, bool updateText)
        {
            if (isBusy)
            {
                mainWindowManager.ShowProgress();
            }
            else
            {
                mainWindowManager.HideProgress();
            }

            if (updateText)
                mainWindowManager.StatusText = isBusy ? "Checking for errors…" : LocalizableString.Empty;
        }
    }
}
