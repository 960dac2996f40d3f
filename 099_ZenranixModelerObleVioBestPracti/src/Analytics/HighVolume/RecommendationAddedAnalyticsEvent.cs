/*
 * Issue event for a recommendation that appeared, together with the reason it counts as added.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;

internal class RecommendationAddedAnalyticsEvent : IssueAnalyticsEventBase
{
    [JsonIgnore] public
    RecommendationAnalyticsAddedReason AddedReason { get; set; }

    protected override string GetEventIdValue() => "PB_RECOMMENDATION_ADDED";

    public override Dictionary<string, string> ToDictionary()
    {
        var dictionary = base.ToDictionary();
        // Added after the base entries with an indexer, so this key is set even if a base class
        // already wrote it.
        dictionary["pb_rec_added_reason"] = AddedReason.ToString();
        return dictionary;
    }
}
