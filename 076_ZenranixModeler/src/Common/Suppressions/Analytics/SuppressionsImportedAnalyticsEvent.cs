/*
 * Analytics event whose only override sets the event type string to the import code.
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    internal class SuppressionsImportedAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        public override string EventType => "WARNING_SUPPRESSION_IMPORT";
    }
}
