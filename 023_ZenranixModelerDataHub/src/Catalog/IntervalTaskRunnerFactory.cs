/*
 * Creates IntervalTaskRunner instances that log through the log manager injected here, so callers
 * pass only the task, interval and activity check.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Utility;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.DataHub.Catalog {
	[Service]
	public class IntervalTaskRunnerFactory : IIntervalTaskRunnerFactory {
		private readonly ILogManager logManager;

		public IntervalTaskRunnerFactory(ILogManager logManager) {
			this.logManager = logManager;
		}

		public IntervalTaskRunner Create(Func<CancellationToken, Task> intervalTask, TimeSpan timeSpanBetweenExecutions, Func<bool> isActive) {
			// Each call returns a new runner that is not yet running; the caller starts it with
			// StartRunning and later disposes it.
			return new IntervalTaskRunner(intervalTask, timeSpanBetweenExecutions, isActive, logManager);
		}
	}
}
