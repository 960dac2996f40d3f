/*
 * Gives the high-volume use-case-enabled event its type string; the payload comes from
 * UseCaseAnalyticsEventBase.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class UseCaseEnabledAnalyticsEvent : UseCaseAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_USE_CASE_ENABLED";
        }
    }
}
