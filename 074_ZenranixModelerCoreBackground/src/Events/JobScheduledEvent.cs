/*
 * Job event carrying a correlation id that JobManager uses to complete the matching scheduling
 * task.
 */
using System;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobScheduledEvent(IJob job, Guid correlationId) : JobEvent(job)
    {
        public Guid CorrelationId { get; } = correlationId;
    }
}
