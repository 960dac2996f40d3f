/*
 * Creates a runner for a cancellable async task, given an interval and an activity check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Integration.DataHub
{
	public interface IIntervalTaskRunnerFactory
	{
		IntervalTaskRunner Create(
			Func<CancellationToken, Task> intervalTask,
			TimeSpan timeSpanBetweenExecutions,
			Func<bool> isActive);
	}
}
