/*
 * Analytics event recording that a warning-suppression rule was added, with type key
 * warning_suppression_add; its payload is whatever the rule summary's Serialize returns.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    internal class AddSuppressionWarningApplicationEvent : SuppressWarningApplicationEventBase
    {
        private readonly SuppressionRuleSummary summary;

        public AddSuppressionWarningApplicationEvent(SuppressionRuleSummary summary)
        {
            this.summary = summary;
        }
        
        public override string ApplicationEventType => "warning_suppression_add";

        public override Dictionary<string, string> ToDictionary()
        {
            return summary.Serialize();
        }

    }
}
