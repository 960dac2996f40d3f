/*
 * Opens the workspace settings dialog. Each ShowDialog call builds a new WorkspaceSettingsForm
 * from the settings manager and the injected IAppSelectorPreferencesVisible services, then shows
 * it through the dialog manager as an Eto dialog.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
    [Service]
    public class WorkspaceSettingsFormManager : IWorkspaceSettingsFormManager
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IDialogManager dialogManager;
        private readonly IEnumerable<IAppSelectorPreferencesVisible> preferenceSettings;

        public WorkspaceSettingsFormManager(IModelerSettingsManager modelerSettingsManager, IDialogManager dialogManager, IEnumerable<IAppSelectorPreferencesVisible> preferenceSettings)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.dialogManager = dialogManager;
            this.preferenceSettings = preferenceSettings;
        }

        public void ShowDialog()
        {
            // The enumerable is passed on exactly as it was injected, so the form sees the same
            // services the constructor received.
            dialogManager.ShowEtoDialog(new WorkspaceSettingsForm(modelerSettingsManager, preferenceSettings));
        }
    }
}
