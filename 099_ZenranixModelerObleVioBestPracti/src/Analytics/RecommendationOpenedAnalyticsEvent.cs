/*
 * Issue event for opening a recommendation, which also records where it was opened from.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class RecommendationOpenedAnalyticsEvent : IssueAnalyticsEventBase
{
    public RecommendationAnalyticsSource Source { get; set; }

    protected override string GetEventIdValue() => "PB_RECOMMENDATION_OPENED";

    public override Dictionary<string, string> ToDictionary()
    {
        var dictionary = base.ToDictionary();
        // Set with an indexer after the base fields have been merged in.
        dictionary["source"] = Source.ToString();
        return dictionary;
    }
}
