using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Analytics
{
    /// <summary>
    /// Sent when the usage data setting of the preferences is switched on or off.
    /// </summary>
    public class SendAnalyticsAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "SEND_ANALYTICS";

        private readonly bool isEnabled;

        public SendAnalyticsAnalyticsEvent(bool isEnabled)
        {
            this.isEnabled = isEnabled;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["is_enabled"] = isEnabled.ToString()
            };
        }
    }
}
