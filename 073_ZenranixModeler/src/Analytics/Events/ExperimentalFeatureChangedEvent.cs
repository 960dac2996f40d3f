/*
 * Records that an experimental feature was turned on or off.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ExperimentalFeatureChangedEvent : IApplicationEvent
    {
        private readonly ExperimentalFeature feature;
        private readonly bool enabled;

        public string ApplicationEventType => "EXPERIMENTAL_FEATURE_CHANGED";

        public ExperimentalFeatureChangedEvent(ExperimentalFeature feature, bool enabled)
        {
            this.feature = feature;
            this.enabled = enabled;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // The feature is sent through its ToString, and the flag as True or False.
            return new Dictionary<string, string>
            {
                { "feature", feature.ToString() },
                { "enabled", enabled.ToString() },
            };
        }
    }
}
