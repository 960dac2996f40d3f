/*
 * Event sent when the bot is disabled for a document, using the project-model fields.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;

internal class DocumentDisabledAnalyticsEvent : ProjectModelAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_DOCUMENT_DISABLED";
}
