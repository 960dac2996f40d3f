/*
 * Issue event whose event id says the issue was fixed automatically.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class IssueAutoFixedAnalyticsEvent : IssueAnalyticsEventBase
    {
        protected override string GetEventIdValue()
        {
            return "PERFORMANCE_BOT_ISSUE_AUTO_FIXED";
        }
    }
}
