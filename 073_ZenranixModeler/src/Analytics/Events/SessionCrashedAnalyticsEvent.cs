/*
 * Payload reporting a crashed session by its ID.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class SessionCrashedAnalyticsEvent : IAnalyticsEvent
    {
        private Guid? sessionId;

        public SessionCrashedAnalyticsEvent(Guid? sessionId)
        {
            this.sessionId = sessionId;
        }

        public string EventType => "SESSION_CRASHED";

        public Dictionary<string, string> ToDictionary()
        {
            var dict = new Dictionary<string, string>();

            // A missing session ID is written as "Unknown", so the id key is always present.
            dict["id"] = sessionId?.ToString() ?? "Unknown";

            return dict;
        }
    }
}
