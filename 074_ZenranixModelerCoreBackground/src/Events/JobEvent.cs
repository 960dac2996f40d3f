/*
 * Base for events about a single job, which is fixed at construction and exposed read-only.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    abstract class JobEvent : BackgroundEvent
    {
        protected JobEvent(IJob job)
        {
            this.Job = job;
        }

        public IJob Job { get; }
    }
}
