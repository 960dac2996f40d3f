/*
 * Analytics event whose only override sets the event type string to the export code.
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    internal class SuppressionsExportedAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        public override string EventType => "WARNING_SUPPRESSION_EXPORT";
    }
}
