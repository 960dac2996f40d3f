/*
 * Contract for the job pool, which mirrors the scheduler's operations and adds a running check by
 * job id. Its factory builds it from activities, a job context and a job manager.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Pool
{
	internal interface IJobPool
	{
		void Handle(BackgroundEvent @event);
		bool IsJobRunning(uint jobId);
		void OnProjectOpened();
		void OnProjectClosed();
		IEnumerable<IJob> ActiveJobs { get; }
		IEnumerable<IJob> HistoryJobs { get; }
		void SetActivityDisabled<TActivity>(bool disable)
			where TActivity : IActivity;
		bool TryFindRunningJob<TActivity>(out IJob o)
			where TActivity : IActivity;
	}

	internal interface IJobPoolFactory
	{
		IJobPool Create(IEnumerable<IActivity> activities, IJobContext context, IJobManager jobManager);
	}
}
