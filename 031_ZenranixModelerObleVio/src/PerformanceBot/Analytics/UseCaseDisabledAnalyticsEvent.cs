/*
 * Gives the standard-channel use-case-disabled event its type string.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class UseCaseDisabledAnalyticsEvent : UseCaseAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_USE_CASE_DISABLED";
        }
    }
}
