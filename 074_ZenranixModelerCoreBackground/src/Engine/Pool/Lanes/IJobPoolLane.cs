/*
 * Pool lane for a single activity. It holds that activity's active, running and history jobs,
 * takes events and project notices, and can be disabled. It is linked to the lanes of mutually
 * exclusive activities and is told when a blocking job starts.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Lanes
{
	internal interface IJobPoolLane
	{
		IActivityHandle Activity { get; }
		IEnumerable<IJob> ActiveJobs { get; }
		IEnumerable<IJob> HistoryJobs { get; }

		bool Disabled { get; set; }

		void Handle(BackgroundEvent @event);
		void OnBlockingJobStarted(IJob job);
		bool IsJobRunning(uint jobId);
		IEnumerable<IJob> RunningJobs { get; }
		void OnProjectOpened();
		void OnProjectClosed();
		void AddMutualExclusiveLane(IJobPoolLane mutualExclusiveLane);
	}
}
