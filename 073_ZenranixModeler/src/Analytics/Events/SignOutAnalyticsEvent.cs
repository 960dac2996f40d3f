/*
 * Marker payload for a sign-out; it carries no fields beyond its event type.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class SignOutAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "SIGN_OUT";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
