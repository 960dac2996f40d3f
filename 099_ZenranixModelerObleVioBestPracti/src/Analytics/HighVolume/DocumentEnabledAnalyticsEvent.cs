/*
 * Event sent when the bot is enabled for a document, using the project-model fields.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;

internal class DocumentEnabledAnalyticsEvent : ProjectModelAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_DOCUMENT_ENABLED";
}
