/*
 * Keeps a snapshot of the two best practice bot settings and, on each settings save, sends one
 * analytics event naming only the values that changed since the snapshot. The constructor
 * subscribes to the save event, and Initialise takes the first snapshot. Until Initialise runs,
 * both cached flags are false, so a save before then is compared against false.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

[Service]
internal class BestPracticeBotSettingsAnalyticsLogger : IBestPracticeBotSettingsAnalyticsLogger
{
    /// <summary>
    /// Read on each access, so comparisons always see the manager's current settings object.
    /// </summary>
    private ModelerSettings Settings => modelerSettingsManager.Settings;

    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly IModelerSettingsManager modelerSettingsManager;

    /// <summary>
    /// Values as of the last snapshot; they are compared with the current settings on every save.
    /// </summary>
    private bool runZenranixAssistBestPracticeBotOnAppOpen;
    private bool showZenranixAssistBestPracticeBotRecommendationsInEditor;

    public BestPracticeBotSettingsAnalyticsLogger(IAnalyticsEventManager _analyticsEventManager, IModelerSettingsManager _modelerSettingsManager)
    {
        analyticsEventManager = _analyticsEventManager;
        modelerSettingsManager = _modelerSettingsManager;
        modelerSettingsManager.SettingsSaved += OnModelerSettingsSettingsSaved;
    }

    public void Initialise()
    {
        UpdateFromSettings();
    }

    private void UpdateFromSettings()
    {
        runZenranixAssistBestPracticeBotOnAppOpen = Settings.RunZenranixAssistBestPracticeBotOnAppOpen;
        showZenranixAssistBestPracticeBotRecommendationsInEditor = Settings.ShowZenranixAssistBestPracticeBotRecommendationsInEditor;
    }

    private void OnModelerSettingsSettingsSaved()
    {
        // Example: the cache has run-on-open false, and the saved settings have it true with
        // show-in-editor unchanged. Only changedRunKind is true, so the event carries true and an
        // empty show-in-editor value.
        var changedRunKind = runZenranixAssistBestPracticeBotOnAppOpen != Settings.RunZenranixAssistBestPracticeBotOnAppOpen;
        var changedShowInEditor = showZenranixAssistBestPracticeBotRecommendationsInEditor != Settings.ShowZenranixAssistBestPracticeBotRecommendationsInEditor;

        if (!changedRunKind && !changedShowInEditor)
            return;

        // The snapshot must be refreshed before logging, because the arguments below read the
        // cached fields and must carry the new values.
        UpdateFromSettings();
        LogSettingsChanged(
            changedRunKind ? runZenranixAssistBestPracticeBotOnAppOpen : Option.None,
            changedShowInEditor ? showZenranixAssistBestPracticeBotRecommendationsInEditor : Option.None
            );
    }

    private void LogSettingsChanged(Option<bool> newRunOnAppOpenChanged, Option<bool> newShowInEditorChanged)
    {
        analyticsEventManager.SendEvent(() => new BestPracticeBotSettingsChangedAnalyticsEvent(
               newRunOnAppOpenChanged,
               newShowInEditorChanged)
        );
    }
}
