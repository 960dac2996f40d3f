/*
 * Context handed to a running job: a cancellation token, ways to record a payload or failure and
 * to suggest a scheduling strategy, automatic and manual flags, and the job manager.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public interface IJobExecutionContext : IJobContext
	{
		CancellationToken CancellationToken { get; }

		void SetPayload(object payload);
		void SetFailure(string message, Exception exception = null);
		void SuggestStrategy(ISchedulingStrategy strategy);

		ISchedulingStrategy SchedulingStrategy { get; }
		bool IsAutomaticJob { get; }
		bool IsManualJob { get; }
		IJobManager JobManager { get; } 
	}
}
