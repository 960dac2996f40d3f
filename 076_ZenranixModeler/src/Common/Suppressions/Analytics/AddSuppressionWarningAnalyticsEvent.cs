/*
 * Analytics event raised when a suppression rule is added. Its payload is the serialized rule
 * summary, so any exception from that serialization surfaces when ToDictionary is called.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    internal class AddSuppressionWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        private readonly SuppressionRuleSummary summary;

        public AddSuppressionWarningAnalyticsEvent(SuppressionRuleSummary summary)
        {
            this.summary = summary;
        }

        public override string EventType => "WARNING_SUPPRESSION_ADD";

        public override Dictionary<string, string> ToDictionary()
        {
            return summary.Serialize();
        }
    }
}
