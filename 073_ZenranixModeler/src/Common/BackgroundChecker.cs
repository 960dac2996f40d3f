/*
 * Links project events to a delay timer and the check runner. Opening a project, a non-visual
 * document change or a structure change calls StopChecking(restart: true), which cancels any check
 * in flight and restarts the timer. When the timer elapses, or Check is called,
 * StartCheckingIfQueued stops the timer and chains CheckStarted, the runner and OnCheckComplete.
 * An enabled timer is the "check queued" flag, and lockObj guards the timer, cancellation,
 * checkingTask and currentProject updates.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Timer = System.Timers.Timer;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Periodically checks the document(s) in the current project for errors.
	/// Whenever a change is detected the timer for starting a new check is restarted.
	/// The checking itself is performed on a background thread.
	/// </summary>
	[Service]
	class BackgroundChecker : IBackgroundChecker
	{
		readonly object lockObj = new object();

		readonly IBackgroundCheckRunner backgroundCheckRunner;
		readonly IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager;
		readonly ILogger logger;

		/// <summary>
		/// Enabled means a check is queued; Elapsed is raised on a thread-pool thread.
		/// </summary>
		readonly Timer autoCheckDelayTimer;
		/// <summary>
		/// Cancelling it skips the remaining continuations and, through the runner's token
		/// registration, aborts the check thread.
		/// </summary>
		CancellationTokenSource cancellation;
		/// <summary>
		/// The task that ends after OnCheckComplete; null when no check was started or after
		/// StopChecking.
		/// </summary>
		Task checkingTask;
					Core.IProject currentProject;
		#region IBackgroundChecker implementation
		public event Action CheckStarted;
		public event Action CheckStopped;
		/// <summary>
		/// Null after a project close, Shutdown or a failed check; otherwise the result of the last
		/// completed check.
		/// </summary>
		public IProblems Problems { get; private set; }
		#endregion

		public BackgroundChecker(Main.IModelerSettingsManager modelerSettingsManager, Core.IProjectManager projectManager, IBackgroundCheckRunner backgroundCheckRunner, ILogManager logManager, IConsistencyErrorAnalyticsEventManager consistencyErrorAnalyticsEventManager)
		{
			this.backgroundCheckRunner = backgroundCheckRunner;
			this.consistencyErrorAnalyticsEventManager = consistencyErrorAnalyticsEventManager;
			logger = logManager.GetCurrentClassLogger();

			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;

			autoCheckDelayTimer = new Timer();
			autoCheckDelayTimer.Elapsed += OnAutoCheckDelayElapsed;
			// Interval is in milliseconds, so AutoCheckDelay is used as milliseconds.
			autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
			modelerSettingsManager.Settings.AutoCheckDelayChanged += () => autoCheckDelayTimer.Interval = modelerSettingsManager.Settings.AutoCheckDelay;
		}

		void OnAutoCheckDelayElapsed(object sender, EventArgs e)
			=> StartCheckingIfQueued();

		void OnProjectOpened(Core.IProject project, bool isNewProject)
		{
			currentProject = project;
			currentProject.DocumentContentsChanged += OnDocumentContentsChanged;
			RestartTimer();
		}

		/// <summary>
		/// Detaches the change handler, stops the delay timer and any running check, and clears the closed project's problems.
		/// </summary>
		void OnProjectClosed(Core.IProject project, bool modelerIsClosing)
		{
			// Nothing to detach when no project is open.
			if (currentProject == null)
				return;
			currentProject.DocumentContentsChanged -= OnDocumentContentsChanged;
			lock (lockObj)
				currentProject = null;
			StopChecking(restart: false);
		}

		void OnDocumentContentsChanged(System.Collections.Generic.IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, Undo.ChangeSource source)
		{
			// Changes that are only visual do not queue a new check.
			if (!onlyVisualChanges)
				RestartTimer();
		}

		void OnAfterProjectStructureChanged()
			=> RestartTimer();

		void RaiseCheckStarted()
			=> CheckStarted?.Invoke();

		void RaiseCheckStopped()
			=> CheckStopped?.Invoke();
		#region IBackgroundChecker implementation

		public void Shutdown()
			=> StopChecking(restart: false);


		/// <summary>
		/// Starts a queued check at once, or waits on the running one, then blocks until it ends
		/// and returns Problems.
		/// </summary>
		public IProblems Check()
		{
			// checkingTask can be null here, and then there is nothing to wait on.
			StartCheckingIfQueued()?.Wait();
			return Problems;
		}

		#endregion
		void RestartTimer()
			=> StopChecking(restart: true);

		/// <summary>
		/// Always raises CheckStopped outside the lock, even when no check was running; without
		/// restart it also clears Problems.
		/// </summary>
		void StopChecking(bool restart)
		{
			lock (lockObj)
			{
				autoCheckDelayTimer.Stop();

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

		Task StartCheckingIfQueued()
		{
			CancellationToken cancellationToken;
			Task startNotifierTask;
			Task returnTask;

			lock (lockObj)
			{
				// A disabled timer means a check already started or none is queued; the current
				// task, possibly null, is returned.
				if (!autoCheckDelayTimer.Enabled)
					return checkingTask;	// Already running, or no checking needed

				// Need to start checking now, cancel auto timer
				autoCheckDelayTimer.Stop();
				this.cancellation = new CancellationTokenSource();
				cancellationToken = cancellation.Token;
				// Created unstarted so that the whole chain is built and stored inside the lock
				// before anything runs.
				startNotifierTask = new Task(RaiseCheckStarted);
									// The local token is captured because the cancellation field
									// is replaced by later starts; currentProject is read only
									// when the continuation runs.
									returnTask = 
						checkingTask = startNotifierTask.ContinueWith(t => backgroundCheckRunner.Start(currentProject, cancellationToken), cancellationToken).Unwrap().ContinueWith(OnCheckComplete, cancellationToken, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
									}

			// Started only after checkingTask and cancellation are set and the lock is released.
			startNotifierTask.Start();

			return returnTask;
		}

		void OnCheckComplete(Task<IProblems> result)
		{
			// A cancelled check leaves Problems alone; StopChecking has already dealt with it.
			if (result.IsCanceled)
				return;
			Problems = result.Status == TaskStatus.RanToCompletion
							? result.Result	// If check succeeded, store results
							: null;			// If it failed, clear previous results

			RaiseCheckStopped();

			if (Problems != null)
			{
				consistencyErrorAnalyticsEventManager.RegisterConsistencyErrorStatus(Problems);
			}

			// A fault leaves Problems null, is logged as a warning and is passed to the unhandled
			// exception handler.
			if (result.IsFaulted)
			{
				logger.Log(LogLevel.Warn, "An exception occurred when checking for errors", result.Exception);
				ExceptionHandler.HandleUnhandledException(result.Exception);
			}
		}
	}
}
