/*
 * Marker payload for closing a project: only its event type carries meaning, and its field map is
 * always empty.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ProjectClosedAnalyticsEvent : IAnalyticsEvent
    {

        public string EventType => "PROJECT_CLOSED";

        public Dictionary<string, string> ToDictionary()
        {
            // A new dictionary on every call, so one caller's additions don't leak into another
            // event.
            return new Dictionary<string, string>();
        }
    }
}
