/*
 * Runs an async task repeatedly on a thread-pool task, with a fixed wait between runs, and skips a
 * run whenever isTaskActive returns false. Cancelling the runner's own token source ends the loop,
 * while other exceptions from the task are logged and the loop continues. StartRunning begins the
 * loop, and Dispose stops it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class IntervalTaskRunner : IDisposable {
		private readonly TimeSpan timeSpanBetweenExecutions;
		private readonly Func<bool> isTaskActive;
		private readonly CancellationToken cancellationToken;
		internal Func<CancellationToken, Task>? IntervalTask { get; set; }
		private CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();
		private ILogger Logger { get; }
		private Task? BackgroundRefreshTask { get; set; }

		public IntervalTaskRunner(Func<CancellationToken, Task> intervalTask, TimeSpan timeSpanBetweenExecutions, Func<bool> isTaskActive, ILogManager logManager) {
			IntervalTask = intervalTask;
			this.timeSpanBetweenExecutions = timeSpanBetweenExecutions;
			this.isTaskActive = isTaskActive;
			Logger = logManager.GetCurrentClassLogger();
			cancellationToken = CancellationTokenSource.Token;
		}

		public void StartRunning() {
			if (BackgroundRefreshTask != null) {
				return;
			}
			// Repeated calls do nothing, so each instance runs at most one loop. A runner
			// cancelled before the task is scheduled never starts it.
			BackgroundRefreshTask = Task.Run(async () => await ExecuteScheduling(), cancellationToken);
		}

		internal async Task ExecuteScheduling() {
			try {
				while (!cancellationToken.IsCancellationRequested) {
					await ExecuteIntervalTaskWhenActive(cancellationToken);
					// The wait starts only after a run finishes, so runs never overlap. Cancelling
					// during the wait throws TaskCanceledException, which the catch below turns
					// into a normal exit.
					await Task.Delay(timeSpanBetweenExecutions, cancellationToken);
				}
			} catch (TaskCanceledException) {}
		}

		internal async Task ExecuteIntervalTaskWhenActive(CancellationToken token) {
			// A null task, as after Dispose, or an inactive state skips this run, but the loop
			// still waits and checks again.
			if (IntervalTask == null || !isTaskActive.Invoke()) {
				return;
			}
			try {
				await IntervalTask.Invoke(token);
			} catch (TaskCanceledException) {
				// Rethrown so that cancellation ends the loop instead of being logged like other
				// failures.
				throw;
			} catch (Exception exception) {
				Logger.ErrorException("Exception occurred while refreshing service status.", exception);
			}
		}

		public void Dispose() {
			IntervalTask = null;
			Cancel();
			// Task.Dispose throws on a task that has not finished, so the background task is
			// disposed only once it is complete; otherwise it ends on its own after cancellation.
			if (BackgroundRefreshTask != null && (BackgroundRefreshTask.IsCanceled || BackgroundRefreshTask.IsCompleted || BackgroundRefreshTask.IsFaulted)) {
				BackgroundRefreshTask.Dispose();
			}

			CancellationTokenSource.Dispose();
		}

		internal void Cancel() {
			if (!CancellationTokenSource.IsCancellationRequested) {
				CancellationTokenSource.Cancel();
			}
		}
	}
}
