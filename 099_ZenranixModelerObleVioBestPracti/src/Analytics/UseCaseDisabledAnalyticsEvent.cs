/*
 * Use-case event sent when a use case is disabled.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class UseCaseDisabledAnalyticsEvent : UseCaseAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_USE_CASE_DISABLED";
}
