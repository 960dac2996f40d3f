/*
 * Issue event for a recommendation that is no longer present, with no extra fields.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;

internal class RecommendationRemovedAnalyticsEvent : IssueAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PB_RECOMMENDATION_REMOVED";
}
