/*
 * Holds a job's conditions and blocking job ids. TryRelease tests an event against them,
 * OnJobFinished reports a finished job id, and ExtractArguments returns activity arguments.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public interface IJobLocker
	{
		bool TryRelease(BackgroundEvent @event);

		void AddCondition(ICondition condition);
		void OnJobFinished(uint jobId);
		void AddJobBlockingCondition(uint jobId);
		bool HasJobBlockingCondition(uint jobId);
		IActivityArguments ExtractArguments();

		IEnumerable<string> WaitConditions { get; }
	}
}
