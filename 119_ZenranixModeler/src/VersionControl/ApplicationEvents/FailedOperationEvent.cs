/*
 * Base for failure events: each subclass passes its own event type name along with the failure
 * reason, and the reason is the only dictionary entry.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    public class FailedOperationEvent : IApplicationEvent, IAnalyticsEvent
    {
        /// <summary>
        /// Protected, so instances come only through subclasses such as CommitFailedEvent.
        /// </summary>
        protected FailedOperationEvent(string reason, string eventType)
        {
            ApplicationEventType = eventType;
            Reason = reason;
        }

        public string ApplicationEventType { get; }

        // the same name when it is sent as an analytics event
        public string EventType => ApplicationEventType;

        public string Reason { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"reason", Reason}
            };
        }
    }
}
