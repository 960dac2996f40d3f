/*
 * Public entry to background jobs. Its events report scheduling, start, finish, failure, panic,
 * and changes to job lists, history or visibility. Callers can list jobs, schedule an activity to
 * run immediately, disable activities, find a running job, pass in events and terminate a job.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background
{
	public interface IJobManager
	{
		event Action<IJob> JobScheduled;
		event Action<IJob> JobStarted;
		event Action<IJob> JobFinished;
		event Action<IJob> JobFailed;
		event Action<IJob> JobPanicked;
		event Action<bool> VisibleJobsChanged;
		event Action JobsChanged;
		event Action HistoryChanged;
		IEnumerable<IJob> AllJobs { get; }
		IEnumerable<IJob> HistoryJobs { get; }
		/// <summary>
		/// The Result holds either the scheduled job or an exception; TActivity must be an Activity
		/// over the same TArguments.
		/// </summary>
		Task<Result<IJob, Exception>> ScheduleForImmediateExecution<TActivity, TArguments>(TArguments arguments)
			where TActivity : Activity<TArguments>
			where TArguments : ActivityArguments;
		void SetActivityDisabled<TActivity>(bool disabled)
			where TActivity : IActivity;
		bool TryFindRunningJob<TActivity>(out IJob job)
			where TActivity : IActivity;
		void Handle(object @event);
		Task Terminate(IJob job);
	}
}
