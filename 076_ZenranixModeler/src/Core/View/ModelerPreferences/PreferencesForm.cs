/*
 * Builds the preferences dialog from pluggable tab page providers. The constructor sorts the
 * providers and lets each copy what it needs from the current settings. CollectControls then lets
 * each one add controls to a single shared tab control. When OK is pressed, each provider writes
 * its values back into the settings object, the settings are saved, and the open project is told
 * its structure changed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
    public class PreferencesForm : DefaultFormSpec
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IModelerSettingsFormTabPageProvider[] formProviders;

        public PreferencesForm(IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager,
            IEnumerable<IModelerSettingsFormTabPageProvider> formProviders)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectManager = projectManager;
            // OrderBy sorts ascending and is stable, so providers with equal weights keep their
            // injection order; this one sorted array fixes the order for Init, CollectControls and
            // UpdateSettings alike.
            this.formProviders = formProviders.OrderBy(p => p.Weight).ToArray();

            ModelerSettings settings = modelerSettingsManager.Settings;
            foreach (IModelerSettingsFormTabPageProvider formProvider in this.formProviders)
            {
                formProvider.Init(settings);
            }
        }

        public override string Title => "Preferences";

        public override int Width => 850;

        public override string HelpPageName => "preferences-dialog";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec group = grp.AddTabControl();

            foreach (IModelerSettingsFormTabPageProvider formProvider in formProviders)
            {
                formProvider.CollectControls(group);
            }
        }

        public override bool OnOKPressed()
        {
            ModelerSettings settings = modelerSettingsManager.Settings;
            foreach (IModelerSettingsFormTabPageProvider formProvider in formProviders)
            {
                formProvider.UpdateSettings(settings);
            }

            modelerSettingsManager.SaveSettings();
            
            // This runs only after saving; when no project is open, the null-conditional call
            // skips the notification.
            projectManager.Project?.RaiseStructureChanged(null);

            return true;
        }
    }
}
