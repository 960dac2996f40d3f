/*
 * Request to create a job from activity arguments. Each instance gets a fresh Guid correlation id,
 * which JobManager keys its pending task on and matches against the id carried by a later
 * JobScheduledEvent or JobNotScheduledEvent.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.Core.Background.Events
{
    public class NewJobRequestedEvent : BackgroundEvent
    {
        public Guid CorrelationId { get; }

        public NewJobRequestedEvent(IActivityArguments arguments)
        {
            this.Arguments = arguments;
            this.CorrelationId = Guid.NewGuid();
        }

        public IActivityArguments Arguments { get; }
    }
}
