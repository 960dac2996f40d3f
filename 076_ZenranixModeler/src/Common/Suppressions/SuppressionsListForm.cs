/*
 * Dialog for managing a project's suppression rules as a whole, working on the
 * SuppressionRulesViewModel passed in by its caller. It offers a Marketplace check box and a grid
 * of rules whose toolbar adds or edits rules through SuppressionItemForm, deletes rules, and
 * imports or exports rule files through ISuppressionRulesExporter. The module and document lists
 * are read from the project at construction. They are used both to describe the grid columns and
 * to filter imported rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common.Suppressions.Analytics;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Suppressions
{
    /// <summary>
    /// Main dialog for suppressions.
    /// </summary>
    internal class SuppressionsListForm : DefaultFormSpec
    {
        private const int GRID_HEIGHT = 400;
        private const string SUPPRESSIONS_EXTENSION = "suppressions.json";

        private readonly IProject project;
        private readonly IDialogs dialogs;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly ISuppressionRulesExporter suppressionRulesExporter;
        private readonly IEnumerable<IModule> existingModules;
        private readonly IEnumerable<IDocument> existingDocuments;

        public SuppressionsListForm(SuppressionRulesViewModel viewModel, Modeler.Core.IProject project, IDialogs dialogs, IAnalyticsEventManager analyticsEventManager, ISuppressionRulesExporter suppressionRulesExporter)
        {
            ViewModel = viewModel;
            this.project = project;
            this.dialogs = dialogs;
            this.analyticsEventManager = analyticsEventManager;
            this.suppressionRulesExporter = suppressionRulesExporter;
            existingModules = project.GetModules(ModuleCategory.All);
            existingDocuments = project.GetAllStorageObjects<IDocument>();
        }

        public SuppressionRulesViewModel ViewModel { get; }

        /// <summary>
        /// Columns are added while ShowToolbar is off, and the toolbar buttons are added after it
        /// is switched on.
        /// </summary>
        private void InitGrid(IEtoGridConfig<SuppressionViewModel> config)
        {
            config.ShowToolbar = false;

            config.AddTextColumn("Error Code", 15, vm => vm.GetErrorCodeDescription())
                .WrapContents(true)
                .Sortable(true);
            
            config.AddTextColumn("Module", 20, vm => vm.GetModuleFilterDescription(existingModules))
                .WrapContents(true)
                .Sortable(true);

            config.AddTextColumn("Document", 40, vm => vm.GetDocumentFilterDescription(existingDocuments))
                .WrapContents(true)
                .Sortable(true);
            
            config.ShowToolbar = true;
            
            config.AddToolNewButton(AddSuppression);
            config.AddToolEditButton(EditSuppression);
            config.AddToolDeleteButton(RemoveSuppression);
            config.AddToolSeparator();
            
            config.AddToolCustomManyButton("Import", _ => 
            {
                OnClickImport();
            }, EtoIcons.Import);
            
            // Export is enabled only while ViewModel.Suppressions holds at least one rule.
            config.AddToolCustomManyButton("Export", _ =>
            {
                OnClickExport();
            }, EtoIcons.Export)
                .Enabled(suppressions => Result.Conditional(ViewModel.Suppressions.Any(), "no warnings to export"));
        }

        /// <summary>
        /// Every current rule is passed in for the duplicate check. On OK the new view model is
        /// added and also returned to the grid's new-button handler; on cancel the result is null.
        /// </summary>
        private SuppressionViewModel AddSuppression()
        {
            var form = SuppressionItemForm.ForNew(ViewModel.Suppressions, project, dialogs);

            if (DialogUtils.ShowEtoDialog(form))
            {
                var returnValue = form.ViewModel;
                ViewModel.AddSuppression(form.ViewModel);
                return returnValue;
            }

            return null;
        }

        private void EditSuppression(SuppressionViewModel suppression)
        {
            // Leaves the edited rule out by Equals so the duplicate check cannot match it against
            // itself. On OK its fields are updated in place from the form's copy.
            var otherSuppressions = ViewModel.Suppressions.Where(s => !suppression.Equals(s));
            var form = SuppressionItemForm.ForExisting(suppression, otherSuppressions, project, dialogs);

            if (DialogUtils.ShowEtoDialog(form))
            {
                suppression.UpdateWith(form.ViewModel);
            }
        }

        private void RemoveSuppression(SuppressionViewModel suppression)
        {
            ViewModel.RemoveSuppression(suppression);
        }

        public bool IsOk { get; private set; }

        /// <summary>
        /// This is the only place IsOk becomes true, and returning true lets the dialog close.
        /// </summary>
        public override bool OnOKPressed()
        {
            return IsOk = true;
        }

        public override string Title => "Manage Suppression Rules";

        public override void CollectControls(IGroup group, IUIFrameworkForm _uiForm)
        {
            group.AddGroupBox("Marketplace modules")
                .AddCheckBox("Suppress warnings from Marketplace modules")
                .Get(() => ViewModel.SuppressAppStoreWarnings)
                .Set(value => ViewModel.SuppressAppStoreWarnings = value);

            group.AddGroupBox("Suppress the following warnings:")
                 .AddGrid("Suppression Rules", () => ViewModel.Suppressions, InitGrid, GRID_HEIGHT)
                 .Resizable(true)
                 .Target(Target.PerspectiveEditor);
        }

        public override string HelpPageName => "suppression-rules";

        private void OnClickImport()
        {
            var langauge = "Suppression Rules files (*.suppressions.json)|*.suppressions.json";
            var path = dialogs.OpenFile("Import Suppression Rules", langauge);
            if (path == null)
            {
                return;
            }

            Option<SuppressionRules> importOption = suppressionRulesExporter.Import(path);

            // The exporter has already logged the failure, so only a message is shown and nothing
            // changes.
            if (!importOption.HasValue)
            {
                dialogs.Info("Could not import the rules from that file location. Please try again, with a different file name or location.");
                return;
            }

            var importedRules = importOption.Value;

            // Imported rules are wrapped as view models, and Except drops any rule equal to an
            // existing one as well as repeats within the file, since Except yields distinct items.
            // Only rules for which IsRelevant is true against this project's modules and documents
            // are kept. For example, a file with 5 rules, 2 already present and 1 not relevant,
            // adds 2 and reports "2 new suppressions".
            var validImportedSuppressions = importedRules.Suppressions.Select(s => new SuppressionViewModel(s))
                .Except(ViewModel.Suppressions, SuppressionViewModel.EqualityComparer)
                .Where(s => s.IsRelevant(existingModules, existingDocuments))
                .ToList();

            var amount = validImportedSuppressions.Count;
            var suppressionOrSuppressions = amount == 1 ? "suppression" : "suppressions";
            dialogs.Info($"The suppression rules were imported. This added {amount} new {suppressionOrSuppressions}.");

            // The imported Marketplace flag can only switch the setting on; a false value in the
            // file leaves the current choice as it is.
            if (importedRules.SuppressAppStoreWarnings)
            {
                ViewModel.SuppressAppStoreWarnings = true;
            }

            foreach (var suppression in validImportedSuppressions)
            {
                ViewModel.AddSuppression(suppression);
            }

            analyticsEventManager.SendEvent(() => new SuppressionsImportedAnalyticsEvent());
        }

        private void OnClickExport()
        {
            var language = "Suppression Rules files (*.suppressions.json)|*.suppressions.json";
            // The default file name is the project name lower-cased with spaces turned into
            // hyphens, so "My App" becomes "my-app".
            var projectName = project.Name.ToLowerInvariant().Replace(' ', '-');
            var path = dialogs.SaveFile("Export Suppression Rules", language, projectName);
            if (path == null)
            {
                return;
            }

            // Success shows a confirmation and sends the export event; failure, which the exporter
            // has already logged, shows an error.
            if (suppressionRulesExporter.Export(project, path))
            {
                dialogs.Info("The suppression rules were exported.");
                analyticsEventManager.SendEvent(() => new SuppressionsExportedAnalyticsEvent());
            }
            else
            {
                dialogs.Error("Could not save the rules to that file location. Please try again, with a different file name or location.");
            }
        }
    }
}
