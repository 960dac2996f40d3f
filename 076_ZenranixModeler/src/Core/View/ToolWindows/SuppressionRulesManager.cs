/*
 * Lets the user manage warning suppression rules for the open project, either by editing them all
 * in a form or by adding one rule from a per-warning context menu. Both paths end in the shared
 * save routine: it writes the flags and the rule list into the project's SuppressionRules settings
 * part, sends analytics events for what changed and raises SuppressionRulesChanged. Menu-added
 * rules first show an information dialog, once, while the ShowSuppressionInfo flag is still set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Common.Suppressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    class SuppressionRulesManager : ISuppressionRulesManager
    {
        private readonly IAnalyticsEventManager _analyticsEventManager;
        private readonly IProjectManager _projectManager;
        private readonly IProjectUserSettingsManager _projectUserSettingsManager;
        private readonly ISuppressionListFormFactory _suppressionListFormFactory;
        private readonly IDialogs _dialogs;

        public SuppressionRulesManager(IAnalyticsEventManager analyticsEventManager, IProjectManager projectManager, IProjectUserSettingsManager projectUserSettingsManager, ISuppressionListFormFactory suppressionListFormFactory, IDialogs dialogs)
        {
            _analyticsEventManager = analyticsEventManager;
            _projectManager = projectManager;
            _projectUserSettingsManager = projectUserSettingsManager;
            _suppressionListFormFactory = suppressionListFormFactory;
            _dialogs = dialogs;
        }

        public event System.Action SuppressionRulesChanged;
        
        public void EditSuppressionRules()
        {
            // A null view model leads to no save, so the stored rules stay as they were.
            var viewModel = _suppressionListFormFactory.Show();

            if (viewModel != null)
            {
                SaveSuppressionRules(viewModel, SuppressionSummarySource.Form);
            }
        }

        private void SaveSuppressionRules(SuppressionRulesViewModel viewModel, SuppressionSummarySource source)
        {
            var newSuppressions = viewModel.Suppressions.Select(vm => vm.ToSuppression());
            SaveSuppressionRules(viewModel.ShowSuppressionInfo, viewModel.SuppressAppStoreWarnings, newSuppressions, source);
        }

        private void SaveSuppressionRules(bool showSuppressionInfo, bool suppressAppStoreWarnings, IEnumerable<Suppression> suppressions, SuppressionSummarySource source)
        {
            // Without an open project there is nothing to store, so no analytics are sent and no
            // change event is raised.
            if (_projectManager.Project == null)
            {
                return;
            }
            var suppressionRules = GetSuppressionRules();
            var oldSuppressAppStoreWarnings = suppressionRules.SuppressAppStoreWarnings;
            // Both old values are copied before the rules are changed, so the analytics below
            // compare the state before the save with the state after it.
            var oldSuppressions = suppressionRules.Suppressions.ToList();
            // Materialised before SetSuppressions because the menu path passes a lazy Concat over
            // the current rule list, which would otherwise be enumerated after that list is
            // replaced.
            var newSuppressions = suppressions.ToList();

            suppressionRules.ShowSuppressionInfo = showSuppressionInfo;
            suppressionRules.SuppressAppStoreWarnings = suppressAppStoreWarnings;
            suppressionRules.SetSuppressions(newSuppressions);

            LogSuppressionAnalytics(
                oldSuppressAppStoreWarnings,
                suppressAppStoreWarnings,
                oldSuppressions,
                newSuppressions,
                source
            );

            SuppressionRulesChanged?.Invoke();
        }

        private void LogSuppressionAnalytics(
            bool oldSuppressAppStoreWarnings,
            bool newSuppressAppStoreWarnings,
            IEnumerable<Suppression> oldSuppressions,
            IEnumerable<Suppression> newSuppressions,
            SuppressionSummarySource source)
        {
            // The app store event is sent only when the flag actually flips, not on every save.
            if (oldSuppressAppStoreWarnings != newSuppressAppStoreWarnings)
            {
                _analyticsEventManager.SendEvent(() => new SuppressionAppStoreWarningAnalyticsEvent(newSuppressAppStoreWarnings));
            }

            var oldSuppressionVMs = oldSuppressions.Select(r => new SuppressionViewModel(r));
            // Only rules added by this save are reported; removed rules send nothing. Except also
            // drops duplicates, so old {A,B} and new {B,C,C} yield a single event for C.
            var newlyAddedRuleVMs = newSuppressions.Select(r => new SuppressionViewModel(r)).Except(oldSuppressionVMs, SuppressionViewModel.EqualityComparer);

            foreach (var newlyAddedRule in newlyAddedRuleVMs)
            {
                _analyticsEventManager.SendEvent(() => new AddSuppressionWarningAnalyticsEvent(new SuppressionRuleSummary(newlyAddedRule.ErrorCodeFilter, GetSuppressionContextFor(newlyAddedRule), source)));
            }
        }

        /// <summary>
        /// A document filter takes precedence over a module filter, so a document rule that also
        /// carries a module ID counts as Document.
        /// </summary>
        private static SuppressionSummaryContext GetSuppressionContextFor(SuppressionViewModel suppression)
        {
            if (suppression.HasDocumentFilter)
            {
                return SuppressionSummaryContext.Document;
            }
            if (suppression.HasModuleFilter)
            {
                return SuppressionSummaryContext.Module;
            }
            return SuppressionSummaryContext.Project;
        }

        public SuppressionRules GetSuppressionRules()
        {
            return _projectUserSettingsManager.GetPart<SuppressionRules>(_projectManager.Project);
        }

        public MenuItemModel BuildWarningSuppressionMenuItems(bool isNotSuppressible, SuppressibleWarningViewModel[] suppressibleWarnings)
        {
            var suppressMenuItemText = Localizations.I18n("Suppress this warning");

            // Returns a disabled submenu with no children, so the entry stays visible but cannot
            // be used.
            if (isNotSuppressible)
            {
                return new SubMenuItemModel(suppressMenuItemText, Array.Empty<MenuItemModel>()) { Enabled = false };
            }

            var moduleNames = new List<string>();
            var documentMenuItems = new List<MenuItemModel>();
            var moduleMenuItems = new List<MenuItemModel>();
            MenuItemModel? projectMenuItem = null;

            // Each warning adds one document item; these are not deduplicated.
            foreach (var (documentName, documentId, moduleName, moduleId, errorCode) in suppressibleWarnings)
            {
                var documentMenuItem = new ActionMenuItemModel(Localizations.I18n("For the document '{0}'", documentName), () => OnSuppressInDocument(moduleId, documentId, errorCode));
                documentMenuItems.Add(documentMenuItem);

                // Module items are added only for warnings that have a module ID, and once per
                // module name, so two warnings in the same module give one module entry.
                if (moduleId != null && !moduleNames.Contains(moduleName!))
                {
                    moduleMenuItems.Add(new ActionMenuItemModel(Localizations.I18n("For the module '{0}'", moduleName!), () => OnSuppressInModule(moduleId, errorCode)));
                    moduleNames.Add(moduleName!);
                }

                // Reassigned on each pass, so there is a single project item and it uses the error
                // code of the last warning. With an empty array it stays null and the submenu has
                // no children.
                projectMenuItem = new ActionMenuItemModel((LocalizableString)"For the entire project", () => OnSuppressInProject(errorCode));
            }

            // Items are ordered from the narrowest scope (documents) to the widest (project).
            var menuActions = new List<MenuItemModel>();
            menuActions.AddRange(documentMenuItems.ToArray());
            menuActions.AddRange(moduleMenuItems.ToArray());
            if (projectMenuItem != null)
            {
                menuActions.Add(projectMenuItem);
            }
            return new SubMenuItemModel(suppressMenuItemText, menuActions);
        }

        private void OnSuppressInDocument(Guid? moduleId, Guid documentId, string errorCode)
        {
            // The module ID is kept next to the document ID, so the rule carries both filters.
            var suppression = new Suppression {
                ModuleID = moduleId,
                DocumentID = documentId,
                ErrorCodeFilter = errorCode
            };
            AddWarningSuppression(suppression);
        }

        private void OnSuppressInModule(Guid? moduleId, string errorCode)
        {
            var suppression = new Suppression {
                ModuleID = moduleId,
                ErrorCodeFilter = errorCode
            };
            AddWarningSuppression(suppression);
        }

        private void OnSuppressInProject(string errorCode)
        {
            // With no module or document filter, the rule applies to the error code across the
            // whole project.
            var suppression = new Suppression {
                ErrorCodeFilter = errorCode,
            };
            AddWarningSuppression(suppression);
        }

        private void AddWarningSuppression(Suppression newSuppression)
        {
            var suppressionRules = GetSuppressionRules();
            // Must run before the save arguments are read, because it clears ShowSuppressionInfo
            // on this same object, and that false value is then what gets saved.
            PromptWithSuppressionInfoOnce(suppressionRules);
            // Appends to the existing rules without checking for duplicates; the save routine's
            // Except keeps a repeated rule out of analytics.
            var suppressions = suppressionRules.Suppressions.Concat(newSuppression.Singleton());
            SaveSuppressionRules(suppressionRules.ShowSuppressionInfo, suppressionRules.SuppressAppStoreWarnings, suppressions, SuppressionSummarySource.Menu);
        }

        private void PromptWithSuppressionInfoOnce(SuppressionRules suppressionRules)
        {
            if (!suppressionRules.ShowSuppressionInfo)
            {
                return;
            }

            // Cleared before the dialog is shown; AddWarningSuppression then persists the cleared
            // flag, so the message appears only the first time until the flag is set again.
            suppressionRules.ShowSuppressionInfo = false;
            _dialogs.Info((LocalizableString)"A suppression rule has been added for that warning. To change how warnings are suppressed, click the 'Suppression rules' button.");
        }
    }
}
