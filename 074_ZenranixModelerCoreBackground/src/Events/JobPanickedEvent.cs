/*
 * Job event carrying an exception, which JobManager stores under last.failure before raising
 * JobPanicked.
 */
using System;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobPanickedEvent(IJob job, Exception exception) : JobEvent(job)
    {
        public Exception Exception { get; } = exception;
    }
}
