/*
 * Marker payload for the end of a session; it carries no fields beyond its event type.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class SessionEndAnalyticsEvent : IAnalyticsEvent
    {

        public string EventType => "SESSION_END";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
