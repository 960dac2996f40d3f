/*
 * Analytics event that records a maximum-concurrent-tabs setting as its number and its enabled
 * flag, both turned into strings for the payload. The flag becomes "True" or "False" through
 * bool.ToString, and a new dictionary is built on each call.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Analytics
{
    public class MaxConcurrentTabsChangedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly int value;
        private readonly bool isEnabled;

        public string EventType => "MAX_CONCURRENT_TABS_CHANGED";

        public MaxConcurrentTabsChangedAnalyticsEvent(int value, bool isEnabled)
        {
            this.value = value;
            this.isEnabled = isEnabled;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["value"] = value.ToString(),
                ["is_enabled"] = isEnabled.ToString()
            };
        }
    }
}
