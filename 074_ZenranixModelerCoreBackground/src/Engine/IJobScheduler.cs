/*
 * Contracts for the job scheduler, which takes background events and project open and close
 * notices, lists active and history jobs, disables activities and finds running jobs. Its factory
 * builds it from activities, a handler for emitted events and a job manager. It extends
 * IJobContext, so it also offers Emit and RequestPostHandling.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine
{
	internal interface IJobScheduler : IJobContext
	{
		void Handle(BackgroundEvent evt);
		void OnProjectOpened();
		void OnProjectClosed();
		IEnumerable<IJob> ActiveJobs { get; }
		IEnumerable<IJob> HistoryJobs { get; }
		void SetActivityDisabled<TActivity>(bool disabled)
			where TActivity : IActivity;
		bool TryFindRunningJob<TActivity>(out IJob job)
			where TActivity : IActivity;
	}

	internal interface IJobSchedulerFactory
	{
		IJobScheduler Create(IEnumerable<IActivity> activities, IOuterEventHandler outerEventHandler, IJobManager jobManager);
	}

	internal interface IOuterEventHandler
	{
		void HandleEmittedEvent(BackgroundEvent @event);
	}
}
