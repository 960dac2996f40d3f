/*
 * Issue event for navigating to a recommendation's cause, which also records where the navigation
 * started.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class NavigatedToCauseAnalyticsEvent : IssueAnalyticsEventBase
{
    public RecommendationAnalyticsSource Source { get; set; }

    protected override string GetEventIdValue() => "PB_NAVIGATED_TO_CAUSE";

    public override Dictionary<string, string> ToDictionary()
    {
        var dictionary = base.ToDictionary();
        // Set with an indexer after the base fields have been merged in.
        dictionary["source"] = Source.ToString();
        return dictionary;
    }
}
