/*
 * Job event carrying only its job; JobManager marks the job running when it arrives.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobStartedEvent(IJob job) : JobEvent(job);
}
