/*
 * Supplies the event type string for a document-disabled event; the fields and payload come from
 * ProjectModelAnalyticsEventBase.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class DocumentDisabledAnalyticsEvent : ProjectModelAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_DOCUMENT_DISABLED";
        }
    }
}
