/*
 * Reports that a scheduling request failed. The message is wrapped in an
 * InvalidOperationException, and JobManager uses the correlation id to fail that request's task
 * with it.
 */
using System;

namespace Zenranix.Modeler.Core.Background.Events
{
    class JobNotScheduledEvent : BackgroundEvent
    {
        public JobNotScheduledEvent(string message, Guid correlationId)
        {
            this.Exception = new InvalidOperationException(message);
            this.CorrelationId = correlationId;
        }

        public Exception Exception { get; }

        public Guid CorrelationId { get; }
    }
}
