/*
 * Job event with an optional message and exception, both null by default; JobManager stores the
 * exception under the job's last.failure key.
 */
using System;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobFailedEvent(IJob job, string message = null, Exception exception = null) : JobEvent(job)
    {
        public string Message { get; } = message;

        public Exception Exception { get; } = exception;
    }
}
