/*
 * Builds a developer-only "DEV" tab and copies seven developer preferences between ModelerSettings
 * and private fields. Init loads the fields, CollectControls binds checkboxes, a combo box and a
 * text box to them, and UpdateSettings writes all seven back. The controls are added only when
 * developer mode is enabled. UpdateSettings still writes every field even when the tab was not
 * built; in that case the values are the ones Init loaded.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
    [Service]
    public class DevSettingsFormProvider : IModelerSettingsFormTabPageProvider, IModelerSettingsProvider
    {
        private readonly IDevSettingsProvider devSettingsProvider;

        private bool showProjectLoadLog;
        private bool newProjectsLocal;
        private bool overrideDtapEnvironment;
        /// <summary>
        /// Only meaningful when overrideDtapEnvironment is set; its combo box is editable only
        /// then.
        /// </summary>
        private DtapEnvironment dtapEnvironment;
        private bool impersonate;
        /// <summary>
        /// Only meaningful when impersonate is set; its text box is editable only then.
        /// </summary>
        private string impersonateVersion;
        private bool startInDevMode;

        public DevSettingsFormProvider(IDevSettingsProvider devSettingsProvider)
        {
            this.devSettingsProvider = devSettingsProvider;
        }

        public float Weight => 999;

        public void Init(ModelerSettings settings)
        {
            showProjectLoadLog = settings.ShowProjectLoadLog;
            newProjectsLocal = settings.NewProjectsLocal;
            overrideDtapEnvironment = settings.OverrideDtapEnvironment;
            dtapEnvironment = settings.DtapEnvironment;
            impersonate = settings.Impersonate;
            impersonateVersion = settings.ImpersonateVersion;
            startInDevMode = settings.StartInDevMode;
        }

        public void CollectControls(TabControlSpec tabGroup)
        {
            // With developer mode off, no tab or controls are created, and the fields keep their
            // Init values.
            if (!devSettingsProvider.IsDevModeEnabled) return;
            var formGroup = tabGroup.FindOrCreateTabPage("DEV")
                .AddGroupBox("Developer features (not visible in release)");

            formGroup.AddCheckBox("Always start in developer mode (no need to hold Ctrl+Shift when starting Zenranix Studio Pro)")
                     .Get(() => startInDevMode)
                     .Set(v => startInDevMode = v);

            formGroup.AddCheckBox("Show logs when loading a project.")
                     .Get(() => showProjectLoadLog)
                     .Set(v => showProjectLoadLog = v);
            
            formGroup.AddCheckBox("New projects are local by default")
                     .Get(() => newProjectsLocal)
                     .Set(v => newProjectsLocal = v);
            
            // Two-column row: a 270-wide checkbox column followed by a 100-wide column holding the
            // value it enables.
            var overrideDtapEnvironmentTable = formGroup.AddTable();

            overrideDtapEnvironmentTable.AddColumn(width: ColumnWidth.Absolute(270))
                                        .AddCheckBox("Override DTAP environment (requires restart)")
                                        .Get(() => overrideDtapEnvironment)
                                        .Set(v => overrideDtapEnvironment = v);

            // The single-space label with ShowLabel(false) keeps the combo box unlabeled so it
            // sits beside the checkbox. Editable uses the checkbox state at build time, so ticking
            // the checkbox afterwards does not unlock the combo box in this form.
            overrideDtapEnvironmentTable.AddColumn(width: ColumnWidth.Absolute(100))
                                        .AddComboBoxEnum<DtapEnvironment>(" ")
                                        .Get(() => dtapEnvironment)
                                        .Set(v => dtapEnvironment = v).Editable(overrideDtapEnvironment).ShowLabel(false).Width(100);

            var impersonateVersionTable = formGroup.AddTable();


            impersonateVersionTable.AddColumn(width: ColumnWidth.Absolute(270))
                                   .AddCheckBox("Impersonate version (requires restart)")
                                   .Get(() => impersonate)
                                   .Set(v => impersonate = v);

            // Same layout as the DTAP row. The text box is editable only if impersonate was set
            // when the controls were built.
            impersonateVersionTable.AddColumn(width: ColumnWidth.Absolute(100))
                                   .AddTextBox("Version text")
                                   .Get(() => impersonateVersion)
                                   .Set(v => impersonateVersion = v)
            .Editable(impersonate)
                                   .ShowLabel(false).Width(100);
        }

        /// <summary>
        /// Copies every field unconditionally. If the dev tab was never shown, this writes back the
        /// values Init read, leaving settings unchanged.
        /// </summary>
        public void UpdateSettings(ModelerSettings settings)
        {
            settings.ShowProjectLoadLog = showProjectLoadLog;
            settings.NewProjectsLocal = newProjectsLocal;
            settings.OverrideDtapEnvironment = overrideDtapEnvironment;
            settings.DtapEnvironment = dtapEnvironment;
            settings.Impersonate = impersonate;
            settings.ImpersonateVersion = impersonateVersion;
            settings.StartInDevMode = startInDevMode;
        }
    }
}
