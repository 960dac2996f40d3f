/*
 * Job event carrying only its job; JobManager completes any pending termination and decreases its
 * visible-running count when it arrives.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobFinishedEvent(IJob job) : JobEvent(job);
}
