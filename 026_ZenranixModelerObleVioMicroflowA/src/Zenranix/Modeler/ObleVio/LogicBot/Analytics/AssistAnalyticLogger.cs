/*
 * Sends an analytics event when a settings save changes whether assist is enabled or whether
 * predefined-variable suggestions are shown. The constructor caches both flags and subscribes to
 * SettingsSaved. Each save compares the new values with the cache, refreshes the cache, and
 * reports only the flags that changed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.LogicBot.Analytics
{
    [Service]
    public class AssistAnalyticLogger : IAnalyticLogger
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private bool showZenranixAssistPredefinedVariablesSuggestions;
        private bool enableZenranixAssist;

        public AssistAnalyticLogger(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.analyticsEventManager = analyticsEventManager;

            ModelerSettings settings = modelerSettingsManager.Settings;

            enableZenranixAssist = settings.EnableZenranixAssist;
            showZenranixAssistPredefinedVariablesSuggestions = settings.ShowZenranixAssistPredefinedVariablesSuggestions;

            modelerSettingsManager.SettingsSaved += OnModelerSettingsManagerSettingsSaved;
        }

        private void OnModelerSettingsManagerSettingsSaved()
        {
            var settings = modelerSettingsManager.Settings;
            var enableAssistChanged = enableZenranixAssist != settings.EnableZenranixAssist;
            var showPredefinedSuggestionsChanged =
                showZenranixAssistPredefinedVariablesSuggestions !=
                settings.ShowZenranixAssistPredefinedVariablesSuggestions;

            // A save that leaves both flags untouched sends nothing, so unrelated settings changes
            // produce no event.
            if (!(enableAssistChanged || showPredefinedSuggestionsChanged))
                return;

            // The cache is refreshed before logging so that the next save is compared against
            // these values.
            enableZenranixAssist = settings.EnableZenranixAssist;
            showZenranixAssistPredefinedVariablesSuggestions = settings.ShowZenranixAssistPredefinedVariablesSuggestions;

            // An unchanged flag is passed as null; for example, turning assist off while
            // suggestions stay on yields an event with false and null.
            LogAssistSettingsChanged(enableAssistChanged ? enableZenranixAssist : null,
                showPredefinedSuggestionsChanged ? showZenranixAssistPredefinedVariablesSuggestions : null);
        }

        private void LogAssistSettingsChanged(bool? newEnableZenranixAssist, bool? newShowZenranixAssistPredefinedVariablesSuggestions)
        {
            var analyticsEvents = new List<IAnalyticsEvent>
            {
                new AssistSettingsChangedAnalyticsEvent(newEnableZenranixAssist, newShowZenranixAssistPredefinedVariablesSuggestions)
            };

            // The events are handed over as a function that returns the list, not as the list
            // itself.
            analyticsEventManager.SendEvents(() => analyticsEvents);
        }
    }
}
