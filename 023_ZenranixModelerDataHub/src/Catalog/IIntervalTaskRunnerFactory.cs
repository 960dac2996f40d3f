/*
 * Creates an IntervalTaskRunner from a cancellable task, the time between runs and an activity
 * check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface IIntervalTaskRunnerFactory
	{
		IntervalTaskRunner Create(Func<CancellationToken, Task> intervalTask, TimeSpan timeSpanBetweenExecutions, Func<bool> isActive);
	}
}
