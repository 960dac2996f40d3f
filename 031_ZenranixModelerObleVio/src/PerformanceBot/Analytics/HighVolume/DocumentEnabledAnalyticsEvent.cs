/*
 * Supplies the event type string for a document-enabled event; the fields and payload come from
 * ProjectModelAnalyticsEventBase.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class DocumentEnabledAnalyticsEvent : ProjectModelAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_DOCUMENT_ENABLED";
        }
    }
}
