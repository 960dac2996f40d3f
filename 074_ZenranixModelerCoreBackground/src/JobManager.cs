/*
 * Connects the application to the job scheduler. It creates its scheduler with itself as both
 * outer event handler and job manager, then forwards project open and close and every context
 * event into it. Scheduling and termination requests become tasks parked in two locked
 * dictionaries, keyed by correlation id or job id. Those tasks complete when the scheduler's outer
 * loop later calls HandleEmittedEvent with the matching event. HandleEmittedEvent also writes
 * per-activity state into the root context, raises the public job events, and counts visible
 * running jobs.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background
{
    [Service]
    class JobManager : IJobManager, IOuterEventHandler
    {
        readonly IRootContext context;

        readonly IJobScheduler scheduler;
        readonly ILogger logger;
        /// <summary>
        /// Pending scheduling requests, keyed by correlation id; each entry is removed when its
        /// result or failure is set. Callers add entries while the outer loop sets results, so
        /// every access takes the lock on this dictionary.
        /// </summary>
        readonly Dictionary<Guid, TaskCompletionSource<Result<IJob, Exception>>> jobCreationTaskSources = new();
        /// <summary>
        /// Pending terminations, keyed by job id, with at most one per job because Dictionary.Add
        /// throws ArgumentException on a duplicate key.
        /// </summary>
        readonly Dictionary<uint, TaskCompletionSource<IJob>> jobTerminationTaskSources = new();
        /// <summary>
        /// Number of non-silent jobs between their started and finished events; it changes only
        /// inside HandleEmittedEvent.
        /// </summary>
        uint jobsRunning;

        public JobManager
        (
            IEnumerable<IActivity> activities,
            IRootContext context,
            IJobSchedulerFactory schedulerFactory,
            IApplicationManager applicationManager,
            ILogManager logManager
        )
        {
            this.context = context;
            // Passes itself twice: as the IOuterEventHandler for emitted events and as the
            // IJobManager handed to the pool.
            this.scheduler = schedulerFactory.Create(activities, this, this);

            context.ProjectOpened += OnProjectOpened;
            context.ProjectClosed += OnProjectClosed;
            // Every event raised on the context goes through Handle into the scheduler's inner
            // queue.
            context.EventEmitted += Handle;
            applicationManager.RequestClose += OnAppClosing;
            this.logger = logManager.GetCurrentClassLogger();
        }        

        void OnAppClosing()
        {            
        }

        public IEnumerable<IJob> HistoryJobs => scheduler.HistoryJobs;

        public event Action<IJob> JobScheduled;
        public event Action<IJob> JobStarted;
        public event Action<IJob> JobFinished;
        public event Action<IJob> JobFailed;
        public event Action<IJob> JobPanicked;
        public event Action<bool> VisibleJobsChanged;
        public event Action JobsChanged;
        public event Action HistoryChanged;
        public IEnumerable<IJob> AllJobs => scheduler.ActiveJobs;

        /// <summary>
        /// Each context key is built from the activity's ContextSlug. Example: slug build gives
        /// jobs.build.last.started, and the writer uses the current local time.
        /// </summary>
        void UpdateLastStartedContext(JobEvent evt, DateTime time)
        {
            context.Set($"jobs.{evt.Job.Activity.ContextSlug}.last.started", DateTime.Now);
        }

        void UpdateLastResultContext(JobEvent evt, string result)
        {
            context.Set($"jobs.{evt.Job.Activity.ContextSlug}.last.result", result);
        }

        void UpdateLastFailureContext(JobEvent evt, Exception exception)
        {
            context.Set($"jobs.{evt.Job.Activity.ContextSlug}.last.failure", exception);
        }

        void UpdateRunningContext(JobEvent evt, bool running)
        {
            context.Set($"jobs.{evt.Job.Activity.ContextSlug}.running", running);
        }

        void IncreaseJobsRunning(IJob job)
        {
            if (job.Activity.Configuration.RunSilently)
            {
                return;
            }

            // Silent activities never touch the count. The postfix increment compares the old
            // value, so only the change from 0 to 1 raises VisibleJobsChanged(true); going from 1
            // to 2 raises nothing.
            if (jobsRunning++ == 0)
            {
                VisibleJobsChanged?.Invoke(true);
            }
        }

        void DecreaseJobsRunning(IJob job)
        {
            if (job.Activity.Configuration.RunSilently)
            {
                return;
            }

            // Guards the unsigned counter, since decrementing 0 would wrap to uint.MaxValue; a
            // finish with no matching start is ignored.
            if (jobsRunning == 0)
            {
                return;
            }

            // Only the change from 1 to 0 raises VisibleJobsChanged(false). Example: two visible
            // jobs finish; 2 to 1 raises nothing, and 1 to 0 raises false.
            if (--jobsRunning == 0)
            {
                VisibleJobsChanged?.Invoke(false);
            }
        }

        void OnProjectOpened(IProject project)
        {
            scheduler.OnProjectOpened();
        }

        void OnProjectClosed(IProject project)
        {
            scheduler.OnProjectClosed();
        }

        public Task<Result<IJob, Exception>> ScheduleForImmediateExecution<TActivity, TArguments>(TArguments arguments)
            where TActivity : Activity<TArguments>
            where TArguments : ActivityArguments
        {
            var newJobRequestEvent = new NewJobRequestedEvent(arguments);
            // The task is reserved before the request is queued, so the scheduler's reply cannot
            // arrive before its dictionary entry exists and be dropped.
            var jobCompletionTask = ReserveTaskCompletion(newJobRequestEvent.CorrelationId);
            scheduler.Handle(newJobRequestEvent);
            // The task completes with an Ok result holding the job or an Error result holding the
            // exception; it does not fault when scheduling fails.
            return jobCompletionTask;
        }

        Task<Result<IJob, Exception>> ReserveTaskCompletion(Guid correlationId)
        {
            var tcs = new TaskCompletionSource<Result<IJob, Exception>>();
            lock (jobCreationTaskSources)
            {
                // Add throws on a duplicate key, but each NewJobRequestedEvent carries a fresh
                // Guid, so every request gets its own entry.
                jobCreationTaskSources.Add(correlationId, tcs);
            }
            return tcs.Task;
        }

        Task<IJob> ReserveTerminateTaskCompletion(IJob job)
        {
            var tcs = new TaskCompletionSource<IJob>();
            lock (jobTerminationTaskSources)
            {
                jobTerminationTaskSources.Add(job.Id, tcs);
            }
            return tcs.Task;
        }

        void SetTaskResult(Guid correlationId, IJob job)
        {
            TaskCompletionSource<Result<IJob, Exception>> tcs;
            lock (jobCreationTaskSources)
            {
                // An id with no pending request is ignored.
                if (!jobCreationTaskSources.TryGetValue(correlationId, out tcs))
                {
                    return;
                }

                jobCreationTaskSources.Remove(correlationId);
            }
            // Removing the entry under the lock stops a second event with the same id from setting
            // a result twice. The result is set after the lock is released, so continuations that
            // run inline do not execute while holding it.
            tcs.SetResult(NewResult.Ok<IJob>(job));
        }

        void SetTaskFailure(Guid correlationId, Exception exception)
        {
            TaskCompletionSource<Result<IJob, Exception>> tcs;
            lock (jobCreationTaskSources)
            {
                if (!jobCreationTaskSources.TryGetValue(correlationId, out tcs))
                {
                    return;
                }

                jobCreationTaskSources.Remove(correlationId);
            }
            tcs.SetResult(NewResult.Error(exception));
        }

        void TrySetTerminationTaskResult(IJob job)
        {
            TaskCompletionSource<IJob> tcs;
            lock (jobTerminationTaskSources)
            {
                // Called for every finished job; only a job with a pending Terminate has an entry,
                // so every other job returns here.
                if (!jobTerminationTaskSources.TryGetValue(job.Id, out tcs))
                {
                    return;
                }

                jobTerminationTaskSources.Remove(job.Id);
            }
            tcs.SetResult(job);
        }

        public void SetActivityDisabled<TActivity>(bool disabled)
            where TActivity : IActivity
        {
            scheduler.SetActivityDisabled<TActivity>(disabled);
        }

        public bool TryFindRunningJob<TActivity>(out IJob job)
            where TActivity : IActivity
        {
            if (scheduler.TryFindRunningJob<TActivity>(out var myJob))
            {
                job = myJob;
                return true;
            }

            job = null;
            return false;
        }

        public void Handle(object @event)
        {
            logger.Debug($"An external event {@event} received to handle");
            // Objects that are not BackgroundEvents are wrapped in ExternalEvent; BackgroundEvent
            // instances pass through unwrapped.
            var externalEvent = @event as BackgroundEvent ?? new ExternalEvent(@event);
            scheduler.Handle(externalEvent);
        }

        public Task Terminate(IJob job)
        {
            logger.Debug($"A new terminate request for job {job.Id} received");
            var terminateRequestEvent = new JobTerminationRequestedEvent(job.Id);
            // The returned task completes with the job when its JobFinishedEvent is handled.
            // Calling Terminate again for the same job before then throws from Dictionary.Add.
            var terminateTask = ReserveTerminateTaskCompletion(job);
            scheduler.Handle(terminateRequestEvent);
            return terminateTask;
        }

        /// <summary>
        /// Called from the scheduler's outer loop on a thread-pool thread, so the public events are
        /// raised there rather than on the GUI thread. Events with no case, such as CronEvent,
        /// JobSucceededEvent or ExternalEvent, are ignored.
        /// </summary>
        public void HandleEmittedEvent(BackgroundEvent @event)
        {
            switch(@event)
            {
                case JobScheduledEvent scheduledEvt:
                    SetTaskResult(scheduledEvt.CorrelationId, scheduledEvt.Job);
                    // A newly scheduled job is recorded as not running until its JobStartedEvent
                    // arrives.
                    UpdateRunningContext(scheduledEvt, false);
                    JobScheduled?.Invoke(scheduledEvt.Job);
                    break;

                case JobNotScheduledEvent notScheduledEvt:
                    SetTaskFailure(notScheduledEvt.CorrelationId, notScheduledEvt.Exception);
                    break;

                case JobStartedEvent startedEvt:
                    UpdateLastStartedContext(startedEvt, DateTime.Now);
                    // Clears the previous run's result, so readers see an empty string while the
                    // job runs.
                    UpdateLastResultContext(startedEvt, string.Empty);
                    UpdateRunningContext(startedEvt, true);
                    JobStarted?.Invoke(startedEvt.Job);
                    IncreaseJobsRunning(startedEvt.Job);
                    break;

                case JobFinishedEvent finishedEvt:
                    // Completes any pending Terminate first, then marks the job stopped and stores
                    // the ToString of its Result.
                    TrySetTerminationTaskResult(finishedEvt.Job);
                    UpdateRunningContext(finishedEvt, false);
                    UpdateLastResultContext(finishedEvt, finishedEvt.Job.Result.ToString());
                    JobFinished?.Invoke(finishedEvt.Job);
                    DecreaseJobsRunning(finishedEvt.Job);
                    break;

                case JobFailedEvent failedEvt:
                    UpdateLastResultContext(failedEvt, failedEvt.Job.Result.ToString());
                    // Stores the exception, which may be null when the failure carried only a
                    // message.
                    UpdateLastFailureContext(failedEvt, failedEvt.Exception);
                    JobFailed?.Invoke(failedEvt.Job);
                    break;

                case JobPanickedEvent panickedEvt:
                    UpdateLastResultContext(panickedEvt, panickedEvt.Job.Result.ToString());
                    UpdateLastFailureContext(panickedEvt, panickedEvt.Exception);
                    JobPanicked?.Invoke(panickedEvt.Job);
                    break;

                // These arrive coalesced by the scheduler, from its CronEvent flush or from
                // OnProjectClosed.
                case InternalsStateChangedEvent _:
                    JobsChanged?.Invoke();
                    break;

                case HistoryStateChangedEvent _:
                    HistoryChanged?.Invoke();
                    break;
            }
        }
    }
}
