/*
 * Holds the conditions that keep one job from starting and decides when all of them have released.
 * TryRelease offers each incoming event to every condition and caches the latest answer per
 * condition. It emits an internals-changed event whenever a cached answer appears or flips, and
 * whenever the condition list changes. WaitConditions reports what is still pending.
 * ExtractArguments pulls activity arguments from the first argument-producing condition that has
 * some. Job-finished blockers can be added per job id and are removed when that job finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Utility.Logging;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
    internal class JobLocker : IJobLocker
    {
        /// <summary>
        /// Conditions are kept in insertion order, and ExtractArguments relies on that order.
        /// </summary>
        internal readonly List<ICondition> conditions = new List<ICondition>();
        /// <summary>
        /// Last release answer per condition from TryRelease. It is used to detect changes and to
        /// answer WaitConditions without evaluating again.
        /// </summary>
        internal readonly Dictionary<ICondition, bool> releases = new Dictionary<ICondition, bool>();
        private readonly IJob job;
        private readonly IJobContext context;
        private readonly ILogger logger;

        public JobLocker(IJob job, IEnumerable<ICondition> conditions, IJobContext context, ILogManager logManager)
        {
            this.job = job;
            this.context = context;
            this.conditions.AddRange(conditions);

            logger = logManager.GetCurrentClassLogger();
        }

        public IEnumerable<string?> WaitConditions
        {
            get
            {
                foreach (var condition in conditions)
                {
                    if (releases.TryGetValue(condition, out var release))
                    {
                        if (!release)
                        {
                            yield return condition.WaitDescription;
                        }
                    }
                    else
                    {
                        // A condition that has not yet been offered an event is probed with the
                        // cron event and the current time; that answer is not cached.
                        if (!condition.Release(CronEvent.Instance, DateTime.UtcNow))
                        {
                            yield return condition.WaitDescription;
                        }
                    }
                }
            }
        }

        public bool TryRelease(BackgroundEvent @event)
        {
            bool fullyReleased = true;

            // There is no short circuit: every condition sees every event, so latching conditions
            // can capture events even while another condition still blocks. Example: with A
            // released and B not, the result is false and the cache holds A true and B false.
            foreach (var condition in conditions)
            {
                if (!condition.Release(@event, DateTime.UtcNow))
                {
                    fullyReleased = false;
                    LoggerUtil.Trace(logger, $"Unable to release job {job.Id}, condition '{condition.WaitDescription}' not released yet");
                    TrySetReleased(condition, false);
                }
                else
                {
                    TrySetReleased(condition, true);
                }
            }

            return fullyReleased;
        }

        private void TrySetReleased(ICondition condition, bool release)
        {
            if (releases.TryGetValue(condition, out var wasReleased))
            {
                if (wasReleased != release)
                {
                    releases[condition] = release;
                    EmitInternalsStateChangedEvent();
                }
            }
            else
            {
                releases.Add(condition, release);
                EmitInternalsStateChangedEvent();
            }
        }

        private void EmitInternalsStateChangedEvent()
        {
            context.Emit(InternalsStateChangedEvent.Instance);
        }

        public IActivityArguments? ExtractArguments()
        {
            // List order decides: the first condition that yields arguments wins, and later ones
            // are not asked.
            foreach (var arguments in conditions.OfType<IArgumentsCondition>())
            {
                if (arguments.TryExtractArguments(out var args))
                {
                    return args;
                }
            }

            return null;
        }

        public void AddCondition(ICondition condition)
        {
            {
                // A condition already present is ignored, and no change event is emitted.
                if (conditions.Contains(condition))
                {
                    return;
                }
            }

            conditions.Add(condition);

            EmitInternalsStateChangedEvent();
        }

        public void OnJobFinished(uint jobId)
        {
            var blocker = FindJobFinishedCondition(jobId);

            if (blocker == null)
            {
                return;
            }

            LoggerUtil.Debug(logger, $"Job {job.Id} block {blocker.WaitDescription} has been released");

            // Removing the blocker stops it from holding the job; the emitted event lets observers
            // refresh.
            conditions.Remove(blocker);

            EmitInternalsStateChangedEvent();
        }

        /// <summary>
        /// Block this job to run until the referenced job is finished
        /// </summary>
        public void AddJobBlockingCondition(uint jobId)
        {
            // Keeps at most one blocker per job id, which FindJobFinishedCondition needs because
            // SingleOrDefault throws when two match.
            if (HasJobBlockingCondition(jobId))
            {
                return;
            }

            AddCondition(new JobFinishedEventCondition(jobId));
        }
        public bool HasJobBlockingCondition(uint jobId)
        {
            return FindJobFinishedCondition(jobId) != null;
        }

        private ICondition? FindJobFinishedCondition(uint jobId)
        {
            return conditions.SingleOrDefault(s => s is JobFinishedEventCondition blocker && blocker.JobId == jobId);
        }
    }
}
