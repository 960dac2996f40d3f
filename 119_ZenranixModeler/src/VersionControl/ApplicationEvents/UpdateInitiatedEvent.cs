using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    /// <summary>
    /// Reported when an update starts, recording where it was started from.
    /// </summary>
    internal class UpdateInitiatedEvent : IApplicationEvent, IAnalyticsEvent
    {
        public string ApplicationEventType => "UPDATE_INITIATED";

        // the same name when it is sent as an analytics event, as FailedOperationEvent does
        public string EventType => ApplicationEventType;

        public UpdateInitiatedEvent(RevOperationSource source)
        {
            Source = source;
        }

        public RevOperationSource Source { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "source", Source.ToString() } };
        }
    }
}
