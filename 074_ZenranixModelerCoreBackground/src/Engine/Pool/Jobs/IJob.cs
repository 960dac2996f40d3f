/*
 * Read-only view of one job: id, status, result, exception, payload, message, activity, and its
 * open, start and finish times. Started and Finished are nullable. It also exposes the job's task,
 * wait conditions, a disabled flag and its suggested strategy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public interface IJob
	{
		uint Id { get; }

		JobStatus Status { get; }
		JobResult Result { get; }
		Exception Exception { get; }
		object Payload { get; }
		string Message { get; }
		IActivity Activity { get; }

		DateTime Opened { get; }
		DateTime? Started { get; }
		DateTime? Finished { get; }

		bool TryGetTask(out Task task);
		bool IsManual { get; }
		IEnumerable<string> WaitConditions { get; }

		bool Disabled { get; }
		ISchedulingStrategy SuggestedStrategy { get; }
	}
}
