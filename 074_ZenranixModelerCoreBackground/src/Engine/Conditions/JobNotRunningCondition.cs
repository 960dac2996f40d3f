/*
 * Condition that asks the job pool on every evaluation whether a given job is running. It ignores
 * the event and the time, so it can release and later block again.
 */
using System;
using Zenranix.Modeler.Core.Background.Engine.Pool;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class JobNotRunningCondition : Condition
    {
        private readonly uint jobId;
        private readonly IJobPool pool;

        public JobNotRunningCondition(uint jobId, IJobPool pool)
        {
            this.jobId = jobId;
            this.pool = pool;
        }

        public override bool Release(BackgroundEvent backgroundEvent, DateTime utcTime)
        {
            return !pool.IsJobRunning(jobId);
        }

        public override string WaitDescription => $"Job {jobId}";
    }
}
