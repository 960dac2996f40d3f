/*
 * Adds a "Solution" tab to project settings where the user turns solution distribution on or off
 * and edits the solution version, then applies the effects when settings are committed. The
 * constructor snapshots IsDistributable and Version before any edit. The controls write straight
 * into the settings object. BeforeCommit compares the edited values with those snapshots. Turning
 * distribution off asks for confirmation and converts the solution to app modules, and a changed
 * version offers to push that version to the modules. A declined warning or a failed service call
 * makes BeforeCommit return false.
 */
using Zenranix.Common;
using Zenranix.Modeler.Distribution;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.Distribution {
    public class DistributionSettingsUIPart
            : IProjectSettingsUIPart {
        private readonly IDistributionSettings settings;
        private readonly IUrlResolver urlResolver;
        private readonly IDistributionService distributionService;
        private readonly IDialogs dialogs;
        private readonly LocalizableString TAB_NAME = "Solution";
        /// <summary>
        /// Snapshots taken in the constructor and never updated, so every BeforeCommit compares
        /// against the values the settings had when this part was created.
        /// </summary>
        private readonly bool oldIsDistributable;
        private readonly string oldVersion;

        /// <summary>
        /// True only for the on-to-off transition: distributable before, not distributable now.
        /// Turning distribution on triggers no conversion here.
        /// </summary>
        private bool RequireModuleTypeChange => !settings.IsDistributable && oldIsDistributable;
        /// <summary>
        /// An ordinal string comparison, so "1.0.0" against "1.0.0 " counts as a change.
        /// </summary>
        private bool RequireVersionChange => !string.Equals(oldVersion, settings.Version);

        public DistributionSettingsUIPart(IDistributionSettings settings, IDistributionService distributionService, IUrlResolver urlResolver, IDialogs dialogs) {
            this.settings = settings;
            this.distributionService = distributionService;
            this.urlResolver = urlResolver;
            this.dialogs = dialogs;
            oldIsDistributable = settings.IsDistributable;
            oldVersion = settings.Version;
        }

        public void CollectTabs(ITabCollection tabs) {
            tabs.AddTab(TAB_NAME, 12);
        }

        public void CollectControls(string tabName, IGroup grp) {
            // Only the tab registered in CollectTabs gets controls; calls for any other tab add
            // nothing.
            if (tabName != TAB_NAME) {
                return;
            }

            var groupBox = grp.AddGroupBox(Zenranix.Modeler.Properties.Resources.DistributionSettingsUIPart_AdaptiveSolutionGroupBox);

            groupBox.AddRadioButtonsBool(Zenranix.Modeler.Properties.Resources.EnableSolutionAdaptation)
                .Set(v => { settings.IsDistributable = v; })
                .Get(() => settings.IsDistributable);

            groupBox.AddLabel(Zenranix.Modeler.Properties.Resources.DistributionSettingsUIPart_SolutionExplanation).IndentControlMargin();

            groupBox.AddLink(Zenranix.Modeler.Properties.Resources.DistributionSettingsUIPart_ViewDocumentation, urlResolver.GetAbsoluteHelpPageUrl(@"app-settings/#solution")).IndentControlMargin();

            // Shows an empty value while distribution is off. Editability is read from
            // IsDistributable once, at the moment the controls are collected, not re-evaluated
            // later.
            groupBox.AddTextBox(Zenranix.Modeler.Properties.Resources.ApplicationVersion)
                .Get(() => settings.IsDistributable ? settings.Version : "")
                .Set(v => { settings.Version = v; })
                .Editable(settings.IsDistributable)
                .Validate(ValidateVersion);

            if (!string.IsNullOrWhiteSpace(settings.BasedOnVersion)) {
                groupBox.AddTextBox(Zenranix.Modeler.Properties.Resources.BasedOnVersion)
                    .Get(() => settings.BasedOnVersion)
                    .Editable(false);
            }
        }

        /// <summary>
        /// Returns null when valid. A non-distributable setting is never checked, so a leftover
        /// non-SemVer version does not block saving.
        /// </summary>
        private Validation? ValidateVersion() {
            if (!settings.IsDistributable) {
                return null;
            }

            if (SemVerUtil.IsSemVerFormat(settings.Version)) {
                return null;
            }

            return Validation.BlockingError((LocalizableString)Zenranix.Modeler.Properties.Resources.ModuleSettings_SemVerValidationFailed);
        }

        public bool BeforeCommit() {
            IProject project = settings.GetProject();
            if (RequireModuleTypeChange) {
                if (!dialogs.AskWarning(Zenranix.Modeler.Properties.Resources.DistributionSettingsUIPart_DisableDistributionWarningQuestion)) {
                    return false;
                }

                // The conversion runs only after the user accepts the warning; an error result
                // aborts the commit before the version step.
                Result<Nothing, DistributionError> result = distributionService.ConvertSolutionToAppModules(project);
                if (result.IsError) {
                    return false;
                }
            }

            // Asked only when the version differs from the snapshot; answering no skips
            // SetModulesVersion but still returns true. For example, editing 1.0.0 to 1.1.0 puts
            // "1.1.0" into the question text.
            if (RequireVersionChange && dialogs.AskQuestion(string.Format(Zenranix.Modeler.Properties.Resources.DistributionSettingsUIPart_ChangeVersionQuestion, settings.Version))) {
                Result<Nothing, DistributionError> result = distributionService.SetModulesVersion(project, settings.Version);
                if (result.IsError) {
                    return false;
                }
            }

            return true;
        }
    }
}
