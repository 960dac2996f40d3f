/*
 * Records a change to assist settings, sending only the settings whose values are known.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class AssistSettingsChangedApplicationEvent: IApplicationEvent
    {
        public AssistSettingsChangedApplicationEvent(bool? enabled, bool? showSystemVariables)
        {
            Enabled = enabled;
            ShowSystemVariables = showSystemVariables;
        }

        public bool? Enabled { get; }
        public bool? ShowSystemVariables { get; }

        public string ApplicationEventType => "ASSIST_SETTINGS_CHANGED";

        public Dictionary<string, string> ToDictionary()
        {
            var date = new Dictionary<string,string>();

            // A null setting is left out of the payload rather than sent empty, so with both null
            // the dictionary is empty. Values are written as True or False.
            if (Enabled.HasValue)
            {
                date.Add("enabled", Enabled.Value.ToString());
            }

            if (ShowSystemVariables.HasValue)
            {
                date.Add("showSystemVariables", ShowSystemVariables.Value.ToString());
            }

            return date;
        }
    }
}
