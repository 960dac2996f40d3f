/*
 * Debounces automatic consistency checks for the open project and publishes the latest result in
 * Problems. Opening a project, changing its structure, or changing document contents in a way that
 * is not only visual cancels any running check and restarts a delay timer, whose interval follows
 * the AutoCheckDelay setting. When the timer elapses, a task chain raises CheckStarted, runs the
 * background runner and stores the outcome. The timer's Enabled flag doubles as the "check queued"
 * marker. Closing the project or Shutdown cancels without restarting and clears Problems.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Timer = System.Timers.Timer;

namespace Zenranix.Modeler.Common
{
	[Service]
	class BackgroundChecker : IBackgroundChecker
	{
		private readonly IBackgroundCheckRunner backgroundCheckRunner;
		private readonly IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager;
		private readonly ILogger logger;
		private readonly Timer autoCheckDelayTimer;
		/// <summary>
		/// Source for the most recently started check; cancelling it aborts the runner's thread and
		/// lets the chain's continuations be skipped.
		/// </summary>
		private CancellationTokenSource cancellation;
		private readonly object lockObj = new object();
		private Task checkingTask;
		private IProject currentProject;
		
		public BackgroundChecker(IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager,
			IBackgroundCheckRunner backgroundCheckRunner, ILogManager logManager, IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager)
		{
			this.backgroundCheckRunner = backgroundCheckRunner;
			this.consistencyErrorAnalyticsEventManager = consistencyErrorAnalyticsEventManager;
			logger = logManager.GetCurrentClassLogger();
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
			autoCheckDelayTimer = new Timer();
			autoCheckDelayTimer.Elapsed += OnAutoCheckDelayElapsed;
			autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
			modelerSettingsManager.Settings.AutoCheckDelayChanged += () => autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
		}

		public event Action CheckStarted;
		public event Action CheckStopped;

		public IProblems Problems { get; private set; }
		
		private void OnAutoCheckDelayElapsed(object sender, EventArgs e)
		{
			StartCheckingIfQueued();
		}

		private void OnProjectOpened(IProject project, bool isNewProject)
		{
			currentProject = project;
			currentProject.DocumentContentsChanged += OnDocumentContentsChanged;
			RestartTimer();
		}

		private void OnProjectClosed(IProject project, bool modelerIsClosing)
		{
			if (currentProject == null)
				return;

			currentProject.DocumentContentsChanged -= OnDocumentContentsChanged;
			currentProject = null;
			StopChecking(false);
		}

		private void OnDocumentContentsChanged(IDocument document, bool onlyVisualChanges)
		{
			if (!onlyVisualChanges)
				RestartTimer();
		}

		private void OnAfterProjectStructureChanged()
		{
			RestartTimer();
		}

		private void RaiseCheckStarted()
		{
			CheckStarted?.Invoke();
		}

		private void RaiseCheckStopped()
		{
			CheckStopped?.Invoke();
		}

		public void Shutdown()
		{
			StopChecking(false);
		}

		public IProblems Check()
		{
			// If a check is still waiting on the timer, it starts now instead of after the delay;
			// otherwise this waits on the check already in flight.
			StartCheckingIfQueued().Wait();

			return Problems;
		}

		private void RestartTimer()
		{
			StopChecking(true);
		}

		private void StopChecking(bool restart)
		{
			lock (lockObj)
			{
				autoCheckDelayTimer.Stop();
				// Cancels the superseded check before its state is dropped, so its runner thread
				// is aborted.
				cancellation?.Cancel();
				checkingTask = null;
				cancellation = null;

				if (restart)
					autoCheckDelayTimer.Start();
				else
					Problems = null;
			}
			RaiseCheckStopped();
		}
		
		private Task StartCheckingIfQueued()
		{
			CancellationToken cancellationToken;
			Task startTask;
			Task completionTask;
			lock (lockObj)
			{
				// A disabled timer means nothing is queued, so the current task is returned
				// instead of starting a second check.
				if (!autoCheckDelayTimer.Enabled)
					return checkingTask;
					
				autoCheckDelayTimer.Stop();

				cancellation = new CancellationTokenSource();
				cancellationToken = cancellation.Token;

				startTask = new Task(RaiseCheckStarted);
				// The chain runs RaiseCheckStarted, then the runner's Start (Unwrap flattens the
				// returned Task<IProblems>), then OnCheckComplete. Both continuations are bound to
				// this check's token.
				completionTask = checkingTask = startTask
					.ContinueWith(t => backgroundCheckRunner.Start(currentProject, cancellationToken), cancellationToken)
					.Unwrap()
					.ContinueWith(OnCheckComplete, cancellationToken, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
			}
			// Started only once the whole chain is stored in checkingTask and the lock is
			// released.
			startTask.Start();
			return completionTask;
		}

		private void OnCheckComplete(Task<IProblems> result)
		{
			if (result.IsCanceled)
				return;
				
			// A faulted run leaves Problems null; canceled runs return early above and keep the
			// previous value.
			Problems = result.Status == TaskStatus.RanToCompletion ? result.Result : null;
			RaiseCheckStopped();
			
			if(Problems != null)
				consistencyErrorAnalyticsEventManager.RegisterConsistencyErrorStatus(Problems);
			
			//Report unhandled or unwanted exceptions
			if (result.IsFaulted)
			{
				logger.Log(LogLevel.Error, "An exception occurred when checking for errors", result.Exception);
				ExceptionHandler.HandleUnhandledException(result.Exception);
			}
		}
	}
}
