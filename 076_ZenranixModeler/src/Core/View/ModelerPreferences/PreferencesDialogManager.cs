/*
 * Opens the preferences dialog. The service keeps the settings manager, the project manager and
 * every injected tab page provider. On each Show it hands them to a fresh PreferencesForm, which
 * the dialog manager displays as an Eto dialog.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
    [Service]
    internal class PreferencesDialogManager : IPreferencesDialogManager
    {
        private readonly IDialogManager dialogManager;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IProjectManager projectManager;
        private readonly IEnumerable<IModelerSettingsFormTabPageProvider> settingsFormProviders;

        public PreferencesDialogManager(IDialogManager dialogManager, IModelerSettingsManager settingsManager, IProjectManager projectManager, IEnumerable<IModelerSettingsFormTabPageProvider> settingsFormProviders)
        {
            this.dialogManager = dialogManager;
            this.settingsManager = settingsManager;
            this.projectManager = projectManager;
            this.settingsFormProviders = settingsFormProviders;
        }

        public void Show()
        {
            // A new form per call means every provider runs Init again from the current settings,
            // so each opening starts from the settings as they stand.
            dialogManager.ShowEtoDialog(new PreferencesForm(settingsManager, projectManager, settingsFormProviders));
        }
    }
}
