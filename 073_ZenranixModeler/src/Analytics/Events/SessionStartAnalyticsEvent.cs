/*
 * Payload for session start that merges system data, kept as strings, and screen data, serialised
 * to JSON, into one field map.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class SessionStartAnalyticsEvent : IAnalyticsEvent
    {
        private readonly IEnumerable<KeyValuePair<string, string>> systemData;
        private readonly IEnumerable<KeyValuePair<string, object>> screenData;

        public string EventType => "SESSION_START";

        public SessionStartAnalyticsEvent(IEnumerable<KeyValuePair<string, string>> systemData, IEnumerable<KeyValuePair<string, object>> screenData)
        {
            this.systemData = systemData;
            this.screenData = screenData;
        }

        public Dictionary<string, string> ToDictionary()
        {
            var dict = new Dictionary<string, string>();

            foreach (var (k, v) in systemData)
            {
                // Add throws on a duplicate key, so keys must be unique within and across both
                // sources.
                dict.Add(k, v);
            }

            foreach (var (k, v) in screenData)
            {
                // Each object becomes JSON text, e.g. the number 2 becomes "2" and a string gains
                // surrounding quotes.
                dict.Add(k, JsonConvert.SerializeObject(v));
            }

            return dict;
        }
    }
}
