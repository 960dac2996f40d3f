/*
 * Exposes the history navigation toggle in the preferences form. Init copies the stored flag into
 * a local field, the checkbox reads and writes only that field, and UpdateSettings copies it back.
 * The expected order is Init, then CollectControls, then UpdateSettings.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Core.View.MainWindow.NavigationHistory
{
    [Service]
    public class HistoryNavigationSetting : IHistoryNavigationSetting
    {
        private bool enableNavigateHistoryArrows;

        public void Init(ModelerSettings settings)
        {
            enableNavigateHistoryArrows = settings.EnableHistoryNavigation;
        }

        public void CollectControls(IGroup group)
        {
            // FindOrCreateGroupBox reuses an existing "Navigation" group of that name instead of
            // adding a duplicate.
            var scriptGroup = group.FindOrCreateGroupBox("Navigation");
            scriptGroup.AddLabel("This enables additional buttons in the top bar which move forwards and backwards through your editing history to show the documents you have recently worked on.");
            scriptGroup.AddCheckBox("Show navigate back and forward buttons in Studio Pro top bar (Requires restart of Studio Pro)")
                .Get(() => enableNavigateHistoryArrows)
                .Set(v => enableNavigateHistoryArrows = v);
        }

        public void UpdateSettings(ModelerSettings settings)
        {
            // Writes back whatever the checkbox last set. If the user did not touch it, this is
            // the value Init loaded.
            settings.EnableHistoryNavigation = enableNavigateHistoryArrows;
        }
    }
}
