/*
 * Manages the project's warning suppression rules. It opens the suppression list form, builds the
 * "Suppress this warning" context menu for a problem, and saves rule changes from either source. A
 * save replaces the rule list in the project user settings. It sends analytics for a changed
 * app-store setting and for each newly added rule, persists the settings and raises
 * SuppressionRulesChanged. Menu actions append one suppression scoped to a document, a module or
 * the whole project, showing a one-time info message first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using System.Windows.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Suppressions;
using Zenranix.Modeler.Common.Suppressions.Analytics;
using Zenranix.Modeler.Suppressions;
using Suppression = Zenranix.Modeler.Suppressions.Suppression;
using SuppressionRules = Zenranix.Modeler.Suppressions.SuppressionRules;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class SuppressionRulesHelper : ISuppressionRulesHelper
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly ISuppressionListFormFactory suppressionListFormFactory;
        private readonly IDialogs dialogs;

        private readonly IProjectManager projectManager;
        private readonly IProjectUserSettingsManager projectUserSettingsManager;

        public event Action SuppressionRulesChanged;

        public SuppressionRulesHelper(IAnalyticsEventManager analyticsEventManager,
                                      IProjectManager projectManager,
                                      IProjectUserSettingsManager projectUserSettingsManager,
                                      ISuppressionListFormFactory suppressionListFormFactory,
                                      IDialogs dialogs)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.projectManager = projectManager;
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.suppressionListFormFactory = suppressionListFormFactory;
            this.dialogs = dialogs;
        }

        public void EditSuppressionRules()
        {
            var viewModel = suppressionListFormFactory.Show();

            // A null view model from the form leaves the saved rules untouched.
            if (viewModel != null)
            {
                SaveSuppressionRules(viewModel, SuppressionSummarySource.Form);
            }
        }

        private void SaveSuppressionRules(SuppressionRulesViewModel viewModel, SuppressionSummarySource source)
        {
            // This projection is lazy. ToSuppression runs only when the inner overload calls
            // ToList, and never if no project is open.
            var suppressions = viewModel.Suppressions.Select(vm => vm.ToSuppression());
            SaveSuppressionRules(viewModel.ShowSuppressionInfo, viewModel.SuppressAppStoreWarnings, suppressions, source);
        }
        
        private void SaveSuppressionRules(bool showSuppressionInfo, bool suppressAppStoreWarnings, IEnumerable<Suppression> suppressions, SuppressionSummarySource source)
        {
            // Without an open project, nothing is saved, no analytics are sent and no change event
            // is raised.
            if (projectManager.Project == null)
            {
                return;
            }

            var suppressionRules = GetSuppressionRules();
            var oldSuppressAppStoreWarnings = suppressionRules.SuppressAppStoreWarnings;
            // We create a copy of the Suppressions list, since we need to remove the suppressions from sections later, and we need to know what was in it before we did
            var oldSuppressions = suppressionRules.Suppressions.ToList();
            // The new sequence is materialised once, before SetSuppressions runs. For the menu
            // path this evaluates the Concat over the current list while it still holds the old
            // rules, and it gives analytics the same instances that were stored.
            var newSuppressions = suppressions.ToList();

            suppressionRules.ShowSuppressionInfo = showSuppressionInfo;
            suppressionRules.SuppressAppStoreWarnings = suppressAppStoreWarnings;
            suppressionRules.SetSuppressions(newSuppressions);

            // Analytics compares against the values captured above, since the rules object already
            // holds the new ones at this point.
            LogSuppressionAnalytics(oldSuppressAppStoreWarnings, suppressAppStoreWarnings, oldSuppressions, newSuppressions, source);

            projectUserSettingsManager.SaveSettings();

            SuppressionRulesChanged?.Invoke();
        }

        private void LogSuppressionAnalytics(bool oldSuppressAppStoreWarnings,
                                             bool newSuppressAppStoreWarnings,
                                             IEnumerable<Suppression> oldSuppressions,
                                             IEnumerable<Suppression> newSuppressions,
                                             SuppressionSummarySource source)
        {
            if (oldSuppressAppStoreWarnings != newSuppressAppStoreWarnings)
            {
                analyticsEventManager.SendEvent(() => new SuppressionAppStoreWarningAnalyticsEvent(
                    newSuppressAppStoreWarnings));
            }

            // Rules are wrapped in SuppressionViewModel so that Except can use its equality
            // comparer. Except yields distinct elements, so a rule already present before sends no
            // event, and a rule listed twice in the new list sends one. Removed rules send
            // nothing.
            var formerSuppressions = oldSuppressions.Select(r => new SuppressionViewModel(r));
            var newRules = newSuppressions.Select(r => new SuppressionViewModel(r));

            foreach (var newlyAddedRule in newRules.Except(formerSuppressions, SuppressionViewModel.EqualityComparer))
            {
                analyticsEventManager.SendEvent(() =>
                    new AddSuppressionWarningAnalyticsEvent(
                        new SuppressionRuleSummary(newlyAddedRule.ErrorCodeFilter,
                            GetSuppressionContextFor(newlyAddedRule),
                            source)));
            }
        }

        private static SuppressionSummaryContext GetSuppressionContextFor(SuppressionViewModel suppression)
        {
            // Checks run from the narrowest scope to the widest, so a rule carrying both a
            // document and a module filter is reported as Document.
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
            return projectUserSettingsManager.GetPart<SuppressionRules>(projectManager.Project);
        }

        public MenuItemModel BuildWarningSuppressionMenuItems(ProblemViewModel problem)
        {
            // Problems that cannot be suppressed still get the submenu, but empty and disabled.
            if (!problem.CanSuppress)
            {
                return new SubMenuItemModel("Suppress this warning", Enumerable.Empty<MenuItemModel>())
                {
                    Enabled = false
                };
            }

            // Holds module texts already offered, so several locations in one module give a single
            // module item. For example, three locations spread over two modules give three
            // document items and two module items.
            List<string> suppressedModules = new List<string>();

            List<MenuItemModel> suppressInDocumentMenuItems = new List<MenuItemModel>();
            List<MenuItemModel> suppressInModuleMenuItems = new List<MenuItemModel>();
            MenuItemModel suppressModelsMenuItem = null;
            foreach (var location in problem.FilteredLocations)
            {
                var suppressInDocumentMenuItem = new ActionMenuItemModel("For the document '" + location.GetDocumentText() + "'",
                        () => OnSuppressInDocument(location, problem)) as MenuItemModel;
                suppressInDocumentMenuItems.Add(suppressInDocumentMenuItem);

                // Locations whose document has no module get no module item. Duplicates are
                // detected by display text, so two modules with the same text share one entry.
                if (location.Document?.GetModule() != null && !suppressedModules.Contains(location.GetModuleText()))
                {
                    var suppressInModuleMenuItem = new ActionMenuItemModel("For the module '" + location.GetModuleText() + "'",
                        () => OnSuppressInModule(location, problem)) as MenuItemModel;
                    suppressInModuleMenuItems.Add(suppressInModuleMenuItem);
                    suppressedModules.Add(location.GetModuleText());
                }

                // The project item is rebuilt for every location and is the same each time. It
                // stays null, and is left out, only when there are no filtered locations; the
                // submenu is then empty but enabled.
                suppressModelsMenuItem = new ActionMenuItemModel("For the entire project",
                    () => OnSuppressInProject(problem));
            }

            List<MenuItemModel> suppressItems = new List<MenuItemModel>();
            suppressItems.AddRange(suppressInDocumentMenuItems.ToArray());
            suppressItems.AddRange(suppressInModuleMenuItems.ToArray());
            if (suppressModelsMenuItem != null)
                suppressItems.Add(suppressModelsMenuItem);

            return new SubMenuItemModel("Suppress this warning", suppressItems);
        }

        private void OnSuppressInDocument(ILocation location, ProblemViewModel problem)
        {
            // For a location that is not a DocumentLocation, the menu item still appears, but
            // choosing it adds no rule.
            if (location is DocumentLocation documentLocation)
            {
                // A document rule also records the module ID when the document has a module.
                // Either ID is null when the document or its module is missing.
                Suppression suppression = new Suppression 
                { 
                    ModuleID = documentLocation.Document?.GetModule()?.ID, 
                    DocumentID = documentLocation.Document?.ID, 
                    ErrorCodeFilter = problem.ErrorCode
                };
                AddWarningSuppression(suppression);
            }
        }

        private void OnSuppressInModule(ILocation location, ProblemViewModel problem)
        {
            if (location is DocumentLocation documentLocation)
            {
                Suppression suppression = new Suppression { ModuleID = documentLocation.Document?.GetModule()?.ID, ErrorCodeFilter = problem.ErrorCode };
                AddWarningSuppression(suppression);
            }
        }

        private void OnSuppressInProject(ProblemViewModel problem)
        {
            Suppression suppression = new Suppression { ErrorCodeFilter = problem.ErrorCode };
            AddWarningSuppression(suppression);
        }

        private void AddWarningSuppression(Suppression newSuppression)
        {
            var suppressionRules = GetSuppressionRules();

            // The prompt clears ShowSuppressionInfo on this rules object, and that false value is
            // what the save below passes on. The message therefore appears once, until the setting
            // is turned on again.
            PromptWithSuppressionInfoOnce(suppressionRules);

            // The new rule is appended to the current list as it is. The combined sequence is
            // evaluated only inside the save.
            IEnumerable<Suppression> suppressions = suppressionRules.Suppressions.Concat(ObjectUtil.Singleton(newSuppression));
            SaveSuppressionRules(suppressionRules.ShowSuppressionInfo, suppressionRules.SuppressAppStoreWarnings, suppressions, SuppressionSummarySource.Menu);
        }

        private void PromptWithSuppressionInfoOnce(SuppressionRules suppressionRules)
        {
            if (!suppressionRules.ShowSuppressionInfo)
            {
                return;
            }

            suppressionRules.ShowSuppressionInfo = false;
            dialogs.Info("A suppression rule has been added for that warning. To change how warnings are suppressed, click the 'Suppression rules' button.");
        }
    }
}
