/*
 * Tracks one run of an activity as a state machine that moves from Pending to Running to Finished,
 * or straight from Pending to Finished when it is terminated early or has no arguments. Events
 * passed to Handle drive every transition. While the job is pending, a locker built from its start
 * conditions decides when it may run. While it is running, events about this job record the
 * result, exception, message or payload. Each status assignment stamps the start or finish time
 * and then calls the status listener, and Execute keeps the execution context so the scheduling
 * strategy it suggests can be read later.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories;
using Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
    internal class Job : IJobHandle, IJob
    {
        private readonly ILogger logger;
        private readonly IJobStatusListener statusListener;
        private readonly IJobManager jobManager;

        /// <summary>
        /// Written directly only in the constructor, so creating a job stamps no time and notifies
        /// no one; every later change goes through the Status setter.
        /// </summary>
        private JobStatus status;
        internal readonly IJobLocker locker;
        internal readonly IJobExecutionContainer container;
        readonly IActivityHandle activityHandle;
        /// <summary>
        /// Null until Execute runs; SuggestedStrategy reads it, so a job that never executed
        /// suggests no strategy.
        /// </summary>
        internal IJobExecutionContext? context = default;

        public Job(
            uint id, IActivityHandle activity, IEnumerable<ICondition> conditions,
            IJobLockerFactory lockerFactory,
            IJobExecutionContainerFactory containerFactory,
            IJobStatusListener statusListener, bool isManual, ILogManager logManager,
            IJobManager jobManager)
        {
            Id = id;
            IsManual = isManual;
            Opened = DateTime.UtcNow;
            this.activityHandle = activity;
            Result = JobResult.None;
            status = JobStatus.Pending;

            logger = logManager.GetCurrentClassLogger();
            this.statusListener = statusListener;
            this.jobManager = jobManager;

            locker = lockerFactory.Create(this, conditions);
            container = containerFactory.Create(this);
        }

        #region JobStatistics

        // IJob
        public JobResult Result { get; private set; }
        public Exception? Exception { get; private set; }
        public object? Payload { get; private set; }
        public string? Message { get; private set; }

        // IJobHandle
        public uint Id { get; }
        public bool IsManual { get; }
        public IEnumerable<string> WaitConditions => locker.WaitConditions;

        public bool Disabled => Activity.Disabled;

        public ISchedulingStrategy? SuggestedStrategy => context?.SchedulingStrategy;

        public JobStatus Status
        {
            get => status;
            // Every assignment stamps timing and notifies the listener.
            private set
            {
                status = value;
                LoggerUtil.Debug(logger, $"Job {Id} became {Status}");

                // Update job statistics
                UpdateJobStatistics();
                // The listener runs after the timestamps are updated, so it already sees Started
                // or Finished for the new status; assigning the current value again still
                // notifies.
                statusListener.StatusChanged(this);
            }
        }

        public IActivity Activity => activityHandle;
        public IActivityArguments? Arguments { get; private set; }

        // IJobStatistics
        public DateTime Opened { get; }
        public DateTime? Started { get; private set; }
        public DateTime? Finished { get; private set; }

        #endregion

        /// <summary>
        /// Succeeds only when the container already holds a task; otherwise it returns false with a
        /// null task.
        /// </summary>
        public bool TryGetTask(out Task? runningTask)
        {
            if (container.Task != null)
            {
                runningTask = container.Task;
                return true;
            }

            runningTask = null;
            return false;
        }

        /// <summary>
        /// Only Running and Finished leave a trace, so a job terminated while pending ends with
        /// Finished set but Started still null.
        /// </summary>
        private void UpdateJobStatistics()
        {
            switch (Status)
            {
                case JobStatus.Running:
                    Started = DateTime.UtcNow;
                    break;
                case JobStatus.Finished:
                    Finished = DateTime.UtcNow;
                    break;
            }
        }

        /// <summary>
        /// Called with a job that has just started or is already running; the job ignores its own
        /// id, and only a pending job takes the block, since only a pending job still consults its
        /// locker.
        /// </summary>
        public void OnBlockingJobFound(IJob job)
        {
            if (job.Id == Id)
                return;

            if (Status != JobStatus.Pending)
                return;

            LoggerUtil.Debug(logger, $"Job {Id} became blocked by mutual exclusive job {job.Id} of type {job.Activity.GetType()}");

            locker.AddJobBlockingCondition(job.Id);
        }

        public void Handle(BackgroundEvent @event)
        {
            switch (Status)
            {
                // Pending
                case JobStatus.Pending:
                    // A finished job's id is passed to the locker, so a blocking condition added
                    // for that id through OnBlockingJobFound can clear.
                    if (@event is JobFinishedEvent finishedEvent)
                        locker.OnJobFinished(finishedEvent.Job.Id);

                    // Terminate the job if the termination was requested before the job was started
                    if (@event is JobTerminationRequestedEvent tEvent && tEvent.JobId == Id)
                    {
                        Result = JobResult.Termination;
                        Status = JobStatus.Finished;
                        return;
                    }

                    // Run the job once its lock has been released
                    if (!locker.TryRelease(@event))
                    {
                        return;
                    }

                    LoggerUtil.Debug(logger, $"Job {Id} lock released");
                    // Arguments come from the locker's conditions, such as the argument condition
                    // the lane builds for an on-demand request; a null result ends the job as a
                    // panic without starting the container.
                    Arguments = locker.ExtractArguments();
                    if (Arguments == null)
                    {
                        LoggerUtil.Error(logger, $"Job '{Id}' unable to start, activity '{Activity.GetType()}' arguments are not provided");
                        Result = JobResult.Panic;
                        Status = JobStatus.Finished;
                        return;
                    }
                    // Running is set before container.Start is called, so the listener can block
                    // other pending jobs before the container starts.
                    Status = JobStatus.Running;
                    container.Start(jobManager, Arguments, IsManual);
                    break;

                // Running
                case JobStatus.Running:
                    switch (@event)
                    {
                        // Panic, failure and success only record the outcome; the status stays
                        // Running until this job's finished or cancelled event arrives, so a
                        // finish with no earlier outcome event leaves Result as None.
                        case JobPanickedEvent panicked when IsCurrentJobEvent(panicked):
                            LoggerUtil.Debug(logger, $"Job {Id} panicked");
                            Result = JobResult.Panic;
                            Exception = panicked.Exception;
                            break;
                        case JobFailedEvent failedEvent when IsCurrentJobEvent(failedEvent):
                            LoggerUtil.Debug(logger, $"Job {Id} failed with message '{failedEvent.Message}' due to {failedEvent.Exception}");
                            Result = JobResult.Failure;
                            Exception = failedEvent.Exception;
                            Message = failedEvent.Message;
                            break;
                        case JobFinishedEvent finished when IsCurrentJobEvent(finished):
                            LoggerUtil.Debug(logger, $"Job {Id} finished");
                            Status = JobStatus.Finished;
                            break;
                        case JobCancelledEvent cancelled when IsCurrentJobEvent(cancelled):
                            LoggerUtil.Debug(logger, $"Job {Id} cancelled");
                            Result = JobResult.Termination;
                            Status = JobStatus.Finished;
                            break;
                        case JobSucceededEvent succeeded when IsCurrentJobEvent(succeeded):
                            LoggerUtil.Debug(logger, $"Job {Id} succeeded");
                            Result = JobResult.Success;
                            Payload = succeeded.Payload;
                            break;
                        // Terminating a running job only asks the container to stop; the status
                        // changes only when this job's finished or cancelled event follows.
                        case JobTerminationRequestedEvent termination when termination.JobId == Id:
                            container.Terminate();
                            break;
                    }

                    break;

                default:
                    throw new ArgumentOutOfRangeException();

                // A finished job ignores every further event.
                case JobStatus.Finished:
                    break;
            }
        }

        /// <summary>
        /// Probes the locker with the shared cron event; for a job that is not pending, the locker
        /// is never asked.
        /// </summary>
        public bool ReadyToStart => Status == JobStatus.Pending && locker.TryRelease(CronEvent.Instance);

        public Task Execute(IActivityArguments arguments, IJobExecutionContext context)
        {
            // Stored before delegating, so SuggestedStrategy reflects the context of the latest
            // execution.
            this.context = context;
            return activityHandle.Execute(arguments, context);
        }

        public IEnumerable<ICondition> ProduceNextJobConditions(IJob? previousJob)
            => activityHandle.ProduceNextJobConditions(previousJob);

        /// <summary>
        /// Matches by id only, so outcome events of other jobs in the same lane are ignored.
        /// </summary>
        private bool IsCurrentJobEvent(JobEvent @event)
        {
            return @event.Job.Id == Id;
        }
    }
}
