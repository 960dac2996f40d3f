/*
 * Reports that a suppression rule was added as an analytics event whose payload is the key/value
 * map built by the wrapped rule summary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    internal class AddSuppressionWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        private readonly SuppressionRuleSummary summary;

        public AddSuppressionWarningAnalyticsEvent(SuppressionRuleSummary summary)
        {
            this.summary = summary;
        }

        public override string EventType
        {
            get { return "WARNING_SUPPRESSION_ADD"; }
        }

        /// <summary>
        /// This delegates fully to the summary, so an unhandled context or source makes this call
        /// throw.
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            return summary.Serialize();
        }
    }
}
