/*
 * Analytics event reporting whether app-store warnings are suppressed. It is sent with a single
 * "enabled" key.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    internal class SuppressionAppStoreWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        private readonly bool isSuppressed;

        public SuppressionAppStoreWarningAnalyticsEvent(bool isSuppressed)
        {
            this.isSuppressed = isSuppressed;
        }

        public override string EventType => "WARNING_SUPPRESSION_ENABLE_APP_STORE";

        public override Dictionary<string, string> ToDictionary()
        {
            // Writes the flag as lowercase "true" or "false", not bool.ToString, which would give
            // "True" or "False".
            return new Dictionary<string, string> { { "enabled", isSuppressed ? "true" : "false" } };
        }
    }
}
