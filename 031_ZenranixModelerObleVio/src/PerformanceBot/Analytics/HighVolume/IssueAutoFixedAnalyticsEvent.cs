/*
 * Gives the issue-auto-fixed event its type string; all fields and serialization are inherited
 * from IssueAnalyticsEventBase.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class IssueAutoFixedAnalyticsEvent : IssueAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_ISSUE_AUTO_FIXED";
        }
    }
}
