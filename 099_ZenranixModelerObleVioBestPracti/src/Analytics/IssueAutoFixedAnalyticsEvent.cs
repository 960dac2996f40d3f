/*
 * Issue event sent when a recommendation is fixed automatically.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class IssueAutoFixedAnalyticsEvent : IssueAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_ISSUE_AUTO_FIXED";
}
