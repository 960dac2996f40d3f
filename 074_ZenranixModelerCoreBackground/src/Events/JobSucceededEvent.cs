/*
 * Job event with an optional payload, null by default; JobManager.HandleEmittedEvent has no case
 * for it.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobSucceededEvent(IJob job, object payload = null) : JobEvent(job)
    {
        public object Payload { get; } = payload;
    }
}
