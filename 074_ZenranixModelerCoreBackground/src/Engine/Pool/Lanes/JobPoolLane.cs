/*
 * Manages the jobs of one activity: it schedules new jobs, forwards background events to them,
 * keeps a bounded history of finished ones and coordinates blocking with mutually exclusive lanes.
 * New jobs are staged in jobsToAdd and merged into jobs only at the start of the next Handle call,
 * so a job scheduled while events are being forwarded never changes the list being walked. A cron
 * event moves finished jobs to history, starts a job when the lane is empty and terminates waiting
 * jobs when the lane is disabled. As the status listener of its jobs, the lane spreads each start
 * as a blocking condition and schedules the next automatic job when one finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories;
using Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Lanes
{
    internal class JobPoolLane : IJobPoolLane, IJobStatusListener
    {
        /// <summary>
        /// History never grows past this count; when a move would exceed it, the oldest entry is
        /// dropped.
        /// </summary>
        private const int HISTORY_CAPACITY = 100;
        private readonly IJobContext context;
        private readonly IJobIdGenerator jobIdGenerator;
        private readonly IJobFactory jobFactory;

        private readonly ILogger logger;
        private readonly object locker = new();

        /// <summary>
        /// Holds pending, running and not yet collected finished jobs; only AddPendingJob adds to
        /// it, and cron handling removes the finished ones.
        /// </summary>
        internal readonly List<IJobHandle> jobs = new();
        internal readonly Queue<IJob> history = new();
        /// <summary>
        /// Staged jobs get no events here, and StatusChanged ignores them because it checks
        /// membership in jobs.
        /// </summary>
        internal readonly List<IJobHandle> jobsToAdd = new();
        /// <summary>
        /// One-directional: this lane waits for the running jobs of these lanes and tells them when
        /// one of its own jobs starts; the set ignores duplicates.
        /// </summary>
        internal readonly HashSet<IJobPoolLane> mutualExclusiveLanes = new();
        private readonly Func<IJobHandle, bool> isFinishedJob = job => job.Status == JobStatus.Finished;

        /// <summary>
        /// Taken from a finished job's suggestion and cleared once it yields no more conditions;
        /// while it is null, the activity's own conditions are used.
        /// </summary>
        internal ISchedulingStrategy? schedulingStrategy;

        public JobPoolLane(IActivityHandle activity, IJobContext context, IJobIdGenerator jobIdGenerator,
            IJobFactory jobFactory, ILogManager logManager)
        {
            Activity = activity;
            this.context = context;
            this.jobIdGenerator = jobIdGenerator;
            this.jobFactory = jobFactory;

            schedulingStrategy = null;
            logger = logManager.GetCurrentClassLogger();
        }

        // Public interface

        public IActivityHandle Activity { get; }

        /// <summary>
        /// Staged jobs come first, then unfinished ones, each copied with ToArray so callers walk a
        /// snapshot.
        /// </summary>
        public IEnumerable<IJob> ActiveJobs
        {
            get
            {
                // Return the jobs that will be added at the next engine job tick
                foreach (var job in jobsToAdd.ToArray())
                    yield return job;

                // Return the running and pending jobs
                foreach (var job in jobs.Where(j => j.Status != JobStatus.Finished).ToArray())
                    yield return job;
            }
        }

        public IEnumerable<IJob> HistoryJobs => history.AsEnumerable();

        public bool Disabled { get; set; }

        private bool LaneDisabled => Disabled || Activity.Disabled;

        /// <summary>
        /// The first pending job in insertion order; staged jobs are not considered.
        /// </summary>
        internal IJob? CurrentScheduledJob => jobs.FirstOrDefault(j => j.Status == JobStatus.Pending);

        /// <summary>
        /// Everything a newly created job must wait for: running jobs of this lane plus those of
        /// each exclusive lane.
        /// </summary>
        private IEnumerable<IJob> BlockingJobs
        {
            get
            {
                // Running jobs of the same lane
                foreach (var job in jobs.Where(j => j.Status == JobStatus.Running))
                {
                    yield return job;
                }

                // Pick up the running jobs from the mutually exclusive lanes
                foreach (var job in mutualExclusiveLanes.SelectMany(lane => lane.RunningJobs))
                {
                    yield return job;
                }
            }
        }

        public IEnumerable<IJob> RunningJobs => jobs.Where(j => j.Status == JobStatus.Running);

        // JobPoolLane implementation

        public void OnProjectOpened()
        {
            // Schedules an automatic job with an empty correlation id, going through the same
            // disabled and CanSchedule checks as an on-demand request.
            if (Activity.Configuration.AppOpenedStartArgumentsBuilder != null)
                TryScheduleOnDemand(Activity.Configuration.AppOpenedStartArgumentsBuilder.Invoke(), Guid.Empty, false);
        }

        public void OnProjectClosed()
        {
            LoggerUtil.Debug(logger, "The project has been closed. Clearing jobs out of the lane");

            // Staged jobs are terminated too, although StatusChanged ignores them because they are
            // not in jobs yet.
            SendTerminationTo(jobsToAdd);
            SendTerminationTo(jobs);

            // Handle termination event first, then cleanup
            jobsToAdd.Clear();
            // Clearing afterwards also discards any successor that TryScheduleAutomatically staged
            // while a pending job was being finished by its termination.
            jobs.Clear();
            history.Clear();
        }

        private void SendTerminationTo(IEnumerable<IJobHandle> list)
        {
            // ToArray takes a snapshot, since finishing a job can stage a successor into jobsToAdd
            // while this list is being walked.
            foreach (var job in list.ToArray())
                job.Handle(new JobTerminationRequestedEvent(job.Id));
        }

        private void TryScheduleAutomatically(IJob? previousJob = null)
        {
            // Skip this cycle if one of the following conditions apply:
            // 1) The job lane is disabled
            // 2) The previous job was manually scheduled
            // 3) Auto scheduling is disabled
            // 4) Activity.CanSchedule is false
            // 5) There is at least one pending automatic job in the lane
            if (LaneDisabled)
                return;

            if (previousJob is { IsManual: true })
                return;

            if (!Activity.Configuration.AutoSchedule)
                return;

            if (!Activity.CanSchedule)
                return;

            // Only pending automatic jobs count, so a queued manual job still lets one automatic
            // job be scheduled beside it.
            if (jobs.Any(j => j is { IsManual: false, Status: JobStatus.Pending }))
                return;

            // Pick up the new job's suggested scheduling strategy and apply
            TryApplySuggestedStrategy(previousJob);

            var conditions = ProduceNextJobConditions(previousJob);
            ScheduleNewJob(conditions, Guid.Empty, false);
        }

        private void TryApplySuggestedStrategy(IJob? previousJob)
        {
            // An active strategy stays until it runs out; a new suggestion is taken only when none
            // is active.
            if (schedulingStrategy != null)
                return;

            if (previousJob?.SuggestedStrategy == null)
                return;

            schedulingStrategy = previousJob.SuggestedStrategy;
            LoggerUtil.Debug(
                logger, $"The new suggested {previousJob.SuggestedStrategy} is applied to the {Activity} lane");
        }

        private IEnumerable<ICondition> ProduceNextJobConditions(IJob? previousJob)
        {
            // Without a previous job, as when an empty lane reschedules on cron, the strategy is
            // bypassed even if one is set.
            if (schedulingStrategy == null || previousJob == null)
            {
                return Activity.ProduceNextJobConditions(previousJob);
            }

            Option<IEnumerable<ICondition>> strategyConditions = schedulingStrategy.ProduceNextJobConditions(previousJob);

            if (strategyConditions.HasValue)
            {
                return strategyConditions.Value;
            }

            // Strategy has been finished - switch off and fallback to the default lane scheduling strategy
            schedulingStrategy = null;
            LoggerUtil.Debug(logger, $"Switched back to the default {Activity} lane scheduling strategy");

            return Activity.ProduceNextJobConditions(previousJob);
        }

        /// <summary>
        /// Unlike automatic scheduling, this skips the AutoSchedule and pending-job checks, so each
        /// accepted request stages a job; refusals are reported with the caller's correlation id.
        /// </summary>
        private void TryScheduleOnDemand(IActivityArguments arguments, Guid correlationId, bool isManual)
        {
            if (LaneDisabled)
            {
                context.Emit(new JobNotScheduledEvent($"Activity lane {Activity.GetType()} is disabled", correlationId));
                return;
            }

            if (!Activity.CanSchedule)
            {
                context.Emit(new JobNotScheduledEvent(
                    $"A new job for {Activity.GetType()} can not be scheduled now", correlationId));
                return;
            }

            // The arguments are wrapped in a condition whose delegate returns them, and that
            // condition is the new job's only start condition.
            var startParameters = new ArgumentsCondition(() => arguments);
            ScheduleNewJob(new[] { startParameters }, correlationId, isManual);
        }

        public void AddMutualExclusiveLane(IJobPoolLane lane)
        {
            mutualExclusiveLanes.Add(lane);
        }

        /// <summary>
        /// Runs at the start of every Handle call, so a job staged earlier first receives the event
        /// being handled now.
        /// </summary>
        private void AddPendingJob()
        {
            if (jobsToAdd.Count == 0)
                return;

            foreach (var job in jobsToAdd)
            {
                LoggerUtil.Debug(logger, $"Add job {job.Id} to the queue");
                jobs.Add(job);
            }

            jobsToAdd.Clear();
        }

        private void TryMoveFinishedJobsToHistory()
        {
            // Move the finished jobs to the local history keeping its maximum capacity less than HISTORY_CAPACITY
            foreach (var job in jobs.Where(isFinishedJob))
            {
                history.Enqueue(job);

                if (history.Count > HISTORY_CAPACITY)
                    history.Dequeue();
            }

            // Clean the finished jobs from the management scope
            if (jobs.RemoveAll(job => isFinishedJob(job)) > 0)
                context.Emit(HistoryStateChangedEvent.Instance);
        }

        public void Handle(BackgroundEvent @event)
        {
            // On a cron event, finished jobs are removed before RescheduleIfEnabled checks whether
            // jobs is empty, and the cron event is then still forwarded to every job so pending
            // ones can try their locks.
            AddPendingJob();

            // For the tick cron event only -- to move the finished jobs and reschedule the lane jobs:
            if (@event is CronEvent)
            {
                TryMoveFinishedJobsToHistory();
                RescheduleIfEnabled();
                ForceCleanIfDisabled();
            }
            else if (@event is NewJobRequestedEvent request && Activity.AcceptArguments(request.Arguments))
            {
                // Handle the 'NewJobRequestedEvent' and correlation id, if possible
                TryScheduleOnDemand(request.Arguments, request.CorrelationId, true);
                return;
            }

            foreach (var job in jobs)
            {
                try
                {
                    job.Handle(@event);
                }
                catch (Exception e)
                {
                    LoggerUtil.ErrorException(logger, $"An exception occured while handling event for lane {Activity.Title}", e);
                }
            }
        }

        /// <summary>
        /// Acts only when the lane is disabled and at least one job is pending; it then terminates
        /// every job that is not running, and running jobs are left to end on their own.
        /// </summary>
        private void ForceCleanIfDisabled()
        {
            if (!LaneDisabled)
                return;

            if (jobs.All(j => j.Status != JobStatus.Pending))
                return;

            foreach (var job in jobs.Where(j => j.Status != JobStatus.Running).ToArray())
                job.Handle(new JobTerminationRequestedEvent(job.Id));
        }

        private void RescheduleIfEnabled()
        {
            // Skip this cycle if one of the following conditions apply:
            // 1) The job lane is disabled
            // 2) There are jobs in the lane
            // 3) Auto scheduling is disabled
            if (LaneDisabled)
                return;

            // After the merge and history move earlier in this cron handling, an empty jobs list
            // means nothing is pending or running.
            if (jobs.Count != 0)
                return;

            if (!Activity.Configuration.AutoSchedule)
                return;

            LoggerUtil.Trace(
                logger, $"The lane is empty, enabled, auto scheduling turned on. Try to schedule a new job of {Activity.Title} activity");
            // No previous job is passed, so the activity's default conditions are used.
            TryScheduleAutomatically();
        }

        /// <summary>
        /// Called for starts in this lane and by exclusive lanes; each job decides for itself
        /// whether the start blocks it.
        /// </summary>
        public void OnBlockingJobStarted(IJob job)
        {
            foreach (var j in jobs)
                j.OnBlockingJobFound(job);
        }

        private string GetJobType(bool isManual)
        {
            return isManual ? "manual" : "automatic";
        }

        private void ScheduleNewJob(IEnumerable<ICondition> conditions, Guid correlationId, bool isManual)
        {
            LoggerUtil.Debug(logger, $"A new {GetJobType(isManual)} job scheduling request received");

            var jobId = jobIdGenerator.GenerateJobId();
            var job = jobFactory.Create(jobId, Activity, conditions, this, isManual);

            // Scan through the mutually exclusive lanes on a new job scheduling request
            FindAndApplyBlockingJobs(job);

            jobsToAdd.Add(job);

            LoggerUtil.Debug(logger, $"The new {GetJobType(isManual)} job {jobId} has been scheduled for activity of type {Activity.GetType()}");

            // Carries the caller's correlation id, which is empty for automatic jobs.
            context.Emit(new JobScheduledEvent(job, correlationId));
        }

        /// <summary>
        /// Needed because OnBlockingJobStarted reaches only jobs that exist when another job
        /// starts, so a new job must be blocked explicitly by jobs that are already running.
        /// </summary>
        private void FindAndApplyBlockingJobs(IJobHandle job)
        {
            foreach (var blockingJob in BlockingJobs.ToArray())
            {
                LoggerUtil.Debug(
                    logger,
                    $"Job {job.Id} is blocked on scheduling by job {blockingJob.Id} of type {blockingJob.Activity.GetType()}");
                job.OnBlockingJobFound(blockingJob);
            }
        }

        public bool IsJobRunning(uint jobId)
        {
            // Only merged jobs are searched: an unknown or still staged id gives false, and
            // SingleOrDefault throws if two jobs share the id.
            var activeJob = jobs.SingleOrDefault(j => j.Id == jobId);

            if (activeJob == null)
                return false;

            return activeJob.Status == JobStatus.Running;
        }

        void IJobStatusListener.StatusChanged(IJobHandle job)
        {
            // Ignores jobs not in jobs, such as staged jobs or jobs removed by OnProjectClosed.
            if (!jobs.Contains(job))
                return;

            switch (job.Status)
            {
                case JobStatus.Running:
                    OnBlockingJobStarted(job);

                    // Send the same message to the mutual exclusive lanes considering the new job also started:
                    foreach (var lane in mutualExclusiveLanes)
                        lane.OnBlockingJobStarted(job);

                    break;

                case JobStatus.Finished:
                    // The finished job serves as the previous job, so its manual flag and
                    // suggested strategy steer what is scheduled next.
                    TryScheduleAutomatically(job);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();

                case JobStatus.Pending:
                    break;
            }
        }
    }
}
