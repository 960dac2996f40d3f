/*
 * Releases when the finished event for one job id arrives; JobId lets a locker find and remove
 * this blocker.
 */
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class JobFinishedEventCondition : EventCondition<JobFinishedEvent>
    {
        public JobFinishedEventCondition(uint jobId) : base(e => e.Job.Id == jobId)
        {
            JobId = jobId;
        }

        public uint JobId { get; }
        public override string WaitDescription => $"Job {JobId}";
    }
}
