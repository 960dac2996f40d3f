/*
 * Analytics event for a change to the best practice bot settings, where each setting is present
 * only if it changed.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

public class BestPracticeBotSettingsChangedAnalyticsEvent(Option<bool> runOnAppOpen, Option<bool> showIndicatorsInEditor) : IAnalyticsEvent
{
    /// <summary>
    /// Kept out of JSON; the value reaches analytics only through ToDictionary.
    /// </summary>
    [JsonIgnore]
    public Option<bool> RunOnAppOpen { get; } = runOnAppOpen;

    [JsonIgnore]
    public Option<bool> ShowIndicatorsInEditor { get; } = showIndicatorsInEditor;
    public string EventType => "PERFORMANCE_BOT_SETTINGS_CHANGED";
    public Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> dict = [];

        // A key is written only when its option has a value, so an event with only run-on-open set
        // yields a single "runOnAppOpen" entry such as "True".
        if (RunOnAppOpen.HasValue)
            dict.Add("runOnAppOpen", RunOnAppOpen.Value.ToString());
        if (ShowIndicatorsInEditor.HasValue)
            dict.Add("showIndicatorsInEditor", ShowIndicatorsInEditor.Value.ToString());

        return dict;
    }
}
