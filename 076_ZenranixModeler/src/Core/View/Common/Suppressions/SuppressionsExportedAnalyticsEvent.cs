/*
 * Analytics event marking an export of suppression rules; it sends the base's empty payload.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    internal class SuppressionsExportedAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        public override string EventType
        {
            get { return "WARNING_SUPPRESSION_EXPORT"; }
        }
    }
}
