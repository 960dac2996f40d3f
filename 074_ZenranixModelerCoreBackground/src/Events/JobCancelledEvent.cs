/*
 * Job event carrying only its job; JobManager.HandleEmittedEvent has no case for it.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobCancelledEvent(IJob job) : JobEvent(job);
}
