/*
 * Payload recording an experimental feature toggle: the feature's enum name and its new enabled
 * state, both as strings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ExperimentalFeatureChangedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly ExperimentalFeature feature;
        private readonly bool enabled;
        public string EventType => "EXPERIMENTAL_FEATURE_CHANGED";

        public ExperimentalFeatureChangedAnalyticsEvent(ExperimentalFeature feature, bool enabled)
        {
            this.feature = feature;
            this.enabled = enabled;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Enum ToString gives the member name, or the number for an undefined value; enabled
            // becomes "True" or "False".
            return new Dictionary<string, string>
            {
                { "feature", this.feature.ToString() },
                { "enabled", this.enabled.ToString() }
            };
        }
    }
}
