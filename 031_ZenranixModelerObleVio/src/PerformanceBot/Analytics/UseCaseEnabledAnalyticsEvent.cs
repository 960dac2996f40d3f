/*
 * Gives the standard-channel use-case-enabled event its type string.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class UseCaseEnabledAnalyticsEvent : UseCaseAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_USE_CASE_ENABLED";
        }
    }
}
