/*
 * Payload for a change to assist settings; both settings are nullable, and only those that are set
 * appear in the dictionary.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class AssistSettingsChangedAnalyticsEvent : IAnalyticsEvent
    {
        public AssistSettingsChangedAnalyticsEvent(bool? enabled, bool? showSystemVariables)
        {
            Enabled = enabled;
            ShowSystemVariables = showSystemVariables;
        }

        public bool? Enabled { get; }
        public bool? ShowSystemVariables { get; }

        public string EventType { get; } = "ASSIST_SETTINGS_CHANGED";

        public Dictionary<string, string> ToDictionary()
        {
            var fieldMappings = new Dictionary<string, string>();
            // Unset settings are omitted rather than written empty: enabled=true with
            // showSystemVariables=null gives just {enabled: "True"}.
            if (Enabled != null)
            {
                fieldMappings.Add("enabled", Enabled.Value.ToString());
            }
            if (ShowSystemVariables != null)
            {
                fieldMappings.Add("showSystemVariables", ShowSystemVariables.Value.ToString());
            }
            return fieldMappings;
        }
    }
}
