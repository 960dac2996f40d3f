/*
 * Opens the suppression rules list dialog for the current project. Show builds a
 * SuppressionRulesViewModel from the project's stored SuppressionRules settings part and from its
 * modules and documents. It then hands that model to a SuppressionsListForm along with the dialog,
 * analytics and exporter services, and shows the form through the dialog manager.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using SuppressionRules = Zenranix.Modeler.Suppressions.SuppressionRules;

namespace Zenranix.Modeler.Common.Suppressions
{
    [Service]
    internal class SuppressionListFormFactory : ISuppressionListFormFactory
    {
        private readonly IProjectManager projectManager;
        private readonly IDialogs dialogs;
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly ISuppressionRulesExporter suppressionRulesExporter;
        private readonly IDialogManager dialogManager;

        public SuppressionListFormFactory(
            IProjectManager projectManager,
            IDialogs dialogs,
            IProjectUserSettingsManager projectUserSettingsManager,
            IAnalyticsEventManager analyticsEventManager,
            ISuppressionRulesExporter suppressionRulesExporter,
            IDialogManager dialogManager)
        {
            this.projectManager = projectManager;
            this.dialogs = dialogs;
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.analyticsEventManager = analyticsEventManager;
            this.suppressionRulesExporter = suppressionRulesExporter;
            this.dialogManager = dialogManager;
        }

        public SuppressionRulesViewModel Show()
        {
            var project = projectManager.Project;
            // An open project is required; without one Show throws instead of returning null,
            // because null is the cancel result.
            if (project is null)
            {
                throw new InvalidOperationException("Project cannot be null");
            }

            var modules = project.GetModules(ModuleCategory.All);
            var documents = project.GetAllStorageObjects<IDocument>();
            
            var viewModel = new SuppressionRulesViewModel(projectUserSettingsManager.GetPart<SuppressionRules>(project), modules, documents);

            var form = new SuppressionsListForm(viewModel, projectManager.Project, dialogs, analyticsEventManager, suppressionRulesExporter);
            dialogManager.ShowEtoDialog(form);

            // IsOk is set only by the form's OnOKPressed, so a dialog closed any other way yields
            // null. The view model is handed back, not written to the settings here.
            return form.IsOk ? viewModel : null;
        }
    }
}
