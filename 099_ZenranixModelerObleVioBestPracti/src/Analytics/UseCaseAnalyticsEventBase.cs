/*
 * Root of the recommendation event chain. It reports the use case id and name, the category and
 * the timestamp converted from seconds to milliseconds. The JsonIgnore attributes here come from
 * System.Text.Json, and the fields reach analytics through ToDictionary.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal abstract class UseCaseAnalyticsEventBase : IAnalyticsEvent
{
    private const int MILLISECONDS_PER_SECOND = 1000;
    protected abstract string GetEventIdValue();
    [JsonIgnore] public long PayloadTimestampUtcSeconds { get; set; }
    [JsonIgnore] public BestPracticeCategory Category { get; set; }
    /// <summary>
    /// Starts as null!; it must be set before ToDictionary, which copies it as it is.
    /// </summary>
    [JsonIgnore] public string UseCaseId { get; set; } = null!;
    [JsonIgnore] public string UseCaseName { get; set; } = null!;
    [JsonIgnore] public string EventType => GetEventIdValue();
    public virtual Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>()
        {
            ["pb_payload_timestamp"] = (PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND).ToString(),
            ["pb_use_case_id"] = UseCaseId,
            ["bp_category"] = Category.ToString(),
            ["pb_use_case_name"] = UseCaseName,
        };
    }
}
