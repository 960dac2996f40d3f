/*
 * Gives the issue-detected event its type string; all fields and serialization come from
 * IssueAnalyticsEventBase.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class IssueDetectedAnalyticsEvent : IssueAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_ISSUE_DETECTED";
        }
    }
}
