/*
 * Shows Performance Bot recommendation and configuration dialogs and turns the user's choices into
 * fixes, stored filters and analytics events. The single and carousel prompts use the first fixer
 * a recommendation reports as able to fix it, and return no fixer when the caller says the app has
 * consistency errors. The configuration flow loads the settings and shows the dialog. On
 * confirmation it clears the previous suppressions and disabled best practices, re-adds them from
 * the dialog's trees, logs the differences and saves. The old lists are copied before the dialog
 * opens because the stored entries are removed before the analytics compare old against new.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.PerformanceBot.Analytics;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    /// <summary>
    /// Holds no state of its own beyond the injected services and one analytics manager.
    /// </summary>
    [Service]
    internal class StaticCodeAnalysisPrompter : IStaticCodeAnalysisPrompter
    {
        /// <summary>
        /// This title and message are shown whenever a Fix click arrives while the caller reports
        /// consistency errors.
        /// </summary>
        private const string CANNOT_FIX_THE_ISSUE_TITLE = "Cannot fix the issue";
        private const string CANNOT_FIX_THE_ISSUE_MESSAGE =
            "ObleVio Performance Bot cannot fix the issue while there are consistency errors in your app. Please resolve the errors and try again.";

        private readonly IStaticCodeAnalysisDialogs dialogs;
        private readonly IProjectUserSettingsManager projectSettingsManager;
        private readonly IDialogManager dialogManager;
        private readonly IFilterPersistenceController filterPersistenceController;
        private readonly IPersistenceController persistenceController;
        private readonly IStaticCodeAnalysisController staticCodeAnalysisController;
        private readonly IPerformanceBotAnalyticsManager analyticsManager;
        private readonly ITimestampProvider timestampProvider;
        private readonly IProjectManager projectManager;

        public StaticCodeAnalysisPrompter(IStaticCodeAnalysisDialogs dialogs,
            IProjectUserSettingsManager projectSettingsManager,
            IDialogManager dialogManager,
            IFilterPersistenceController filterPersistenceController,
            IStaticCodeAnalysisController staticCodeAnalysisController,
            IPerformanceBotAnalyticsManagerFactory analyticsManagerFactory,
            ITimestampProvider timestampProvider, IProjectManager projectManager,
            IPersistenceController persistenceController)
        {
            this.dialogs = dialogs;
            this.projectSettingsManager = projectSettingsManager;
            this.dialogManager = dialogManager;
            this.filterPersistenceController = filterPersistenceController;
            this.persistenceController = persistenceController;
            this.staticCodeAnalysisController = staticCodeAnalysisController;
            this.timestampProvider = timestampProvider;
            this.projectManager = projectManager;
            // The factory is called once, here, and every analytics call in this class goes
            // through the manager it returns.
            analyticsManager = analyticsManagerFactory.Create();
        }

        /// <summary>
        /// Returns a fixer only when the user clicked Fix and hasErrors is false. If the
        /// recommendation has no fixer, the label stays empty and a Fix click still returns the
        /// empty fixer option.
        /// </summary>
        public Option<IStaticCodeAnalysisFixer> AskUserToApplyRecommendedFix(
            PerformanceBotRecommendation problem, bool hasErrors
        )
        {
            var fixButtonLabel = Option.Empty<string>();
            var fixers = problem.GetFixersThatCanFix().ToList();

            var fixer = Option.Empty<IStaticCodeAnalysisFixer>();
            if (fixers.Any())
            {
                // Only the first of possibly several capable fixers is offered; its short
                // description becomes the button label.
                fixer = Option.Some(fixers.First());
                fixButtonLabel = fixer.Value.ShortDescription;
            }

            var didClickFix = dialogs.ShowRecommendationL2L3PopupSingle(
                problem.L2Identified,
                problem.L2PotentialImpact,
                problem.L2HowToFix,
                problem.DocumentationUrl,
                fixButtonLabel,
                problem.Note
            );

            if (didClickFix)
            {
                // The error check runs only after the click, so the dialog itself looks the same
                // whether or not the app has errors.
                if (hasErrors)
                {
                    ShowWarningDialog(CANNOT_FIX_THE_ISSUE_TITLE, CANNOT_FIX_THE_ISSUE_MESSAGE);
                    return Option.None;
                }

                return fixer;
            }

            return Option.None;
        }

        public async Task<RecommendationsL2Result> AskUserToApplyFixForRecommendationsAsync(
            IEnumerable<PerformanceBotRecommendation> recommendations,
            bool hasErrors,
            IAssistFixController fixController,
            InspectionIdHolder inspectionIdHolder
        )
        {
            // The list is materialised once so that the carousel messages and the later index
            // lookup see the same order.
            var recommendationsList = recommendations.ToList();
            var result = new RecommendationsL2Result
            {
                RecommendationsRead = new List<PerformanceBotRecommendation>()
            };
            var carouselViewModel = new CarouselViewModel
            {
                Messages = ConvertRecommendationsToCarouselMessages(recommendationsList, false).ToList()
            };

            var carouselResult = dialogs.ShowRecommendationL2L3PopupMultiple(carouselViewModel);

            if (carouselResult.DidApplyFix)
            {
                if (hasErrors)
                {
                    ShowWarningDialog(CANNOT_FIX_THE_ISSUE_TITLE, CANNOT_FIX_THE_ISSUE_MESSAGE);
                }
                else
                {
                    // The view model's position indexes the original list, which works because the
                    // messages were built in the same order as recommendationsList.
                    var recommendation = recommendationsList[carouselViewModel.CurrentPosition];
                    var fixer = GetFixerFor(recommendation, false);

                    // A Fix click on a recommendation without any fixer is treated as a broken
                    // invariant and throws instead of returning a result.
                    if (!fixer.HasValue) {
                        throw new InvalidOperationException("Unexpected: user clicked Fix, but there is no Fixer");
                    }

                    // The fix is awaited before DidApplyFix is set, so an exception from the fixer
                    // leaves the flag false.
                    await fixController.FixTheProblemAsync(
                        fixer.Value,
                        recommendation,
                        inspectionIdHolder
                    );
                    result.DidApplyFix = true;
                }
            }

            // Every message up to and including the one reached counts as read; for example,
            // stopping at position 2 of five recommendations marks the first three.
            result.RecommendationsRead = recommendationsList.Take(carouselResult.CurrentPosition + 1);
            return result;
        }

        /// <summary>
        /// Both callers in this class pass false for hasErrors, so in practice this returns the
        /// first capable fixer or nothing.
        /// </summary>
        private Option<IStaticCodeAnalysisFixer> GetFixerFor(PerformanceBotRecommendation recommendation, bool hasErrors)
        {
            if(hasErrors) {
                return Option.Empty<IStaticCodeAnalysisFixer>();
            }

            // GetFixersThatCanFix is called twice, once to test and once to take the first
            // element.
            if (recommendation.GetFixersThatCanFix().Any())
            {
                return Option.Some(recommendation.GetFixersThatCanFix().First());
            }

            return Option.Empty<IStaticCodeAnalysisFixer>();
        }

        private IEnumerable<CarouselMessage> ConvertRecommendationsToCarouselMessages(
            IEnumerable<PerformanceBotRecommendation> recommendations,
            bool hasErrors
        )
        {
            // Select is lazy, and the caller's ToList evaluates it once, so each label lookup runs
            // a single time per recommendation.
            return recommendations.Select(
                r => new CarouselMessage
                {
                    FixButtonLabel = GetFixButtonLabelFor(r, hasErrors),
                    LinkLabel = "View documentation",
                    HelpPage = r.DocumentationUrl,
                    L2Identified = r.L2Identified,
                    L2PotentialImpact = r.L2PotentialImpact,
                    L2HowToFix = r.L2HowToFix,
                    Note = r.Note
                }
            );
        }

        /// <summary>
        /// Gives an empty label whenever GetFixerFor finds no fixer, so messages without a fixer
        /// carry no Fix label.
        /// </summary>
        private Option<string> GetFixButtonLabelFor(PerformanceBotRecommendation recommendation, bool hasErrors)
        {
            var fixer = GetFixerFor(recommendation, hasErrors);
            if (!fixer.HasValue)
            {
                return Option.Empty<string>();
            }

            return fixer.Value.ShortDescription;
        }

        /// <summary>
        /// Builds a two-line message from a fixed sentence plus the caller's summary and returns
        /// Ask's result, with "Show the fix" as the button text.
        /// </summary>
        public bool ShowProblemWasFixedAndAskToShow(string fixSummary)
        {
            var message = new[]
            {
                "ObleVio Performance Bot has made changes to resolve the issue.",
                fixSummary
            };
            return dialogs.Ask(message, Option.Empty<string>(), "Show the fix");
        }
        
        public bool ShowPerformanceBotConfigurationDialog(IProject project)
        {
            // Settings must be loaded for this project first, because everything read below comes
            // from the filter persistence controller.
            filterPersistenceController.LoadSettings(projectSettingsManager, project);

            // Copied to a list before the dialog opens, since UpdateProjectModelFilter later
            // removes these entries from the controller but still needs them for analytics.
            var oldSuppressions = filterPersistenceController.PerformanceBotConfiguration().Suppressions().ToList();
            // Only the IDs of the old suppressions are handed to the dialog as its starting state.
            var disabledSuppressions = oldSuppressions.Select(s => s.Uuid);
            
            var oldBestPractices = filterPersistenceController.PerformanceBotConfiguration().DisabledBestPractices
                .ToArray();
            var performanceBotConfigurationDialog =
                new PerformanceBotConfigurationDialog(project, disabledSuppressions, oldBestPractices,
                    staticCodeAnalysisController);
            // A cancelled dialog returns false and writes nothing.
            if (dialogManager.ShowEtoDialog(performanceBotConfigurationDialog))
            {
                // A single timestamp is taken so that every analytics event from this save carries
                // the same time.
                var configSavedTimeStamp = timestampProvider.Now;
                UpdateProjectModelFilter(oldSuppressions, performanceBotConfigurationDialog.ProjectModelViewModel.Nodes, configSavedTimeStamp);
                UpdateDisabledBestPractices(oldBestPractices, performanceBotConfigurationDialog.BestPracticeViewModel.Nodes, configSavedTimeStamp);
                // Saving happens only after both suppressions and best practices have been
                // rebuilt.
                persistenceController.SaveSettings();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every old suppression is removed and the enabled state of the tree is re-added in full,
        /// so an element disabled both before and after is removed and then added again.
        /// </summary>
        private void UpdateProjectModelFilter(
            List<StaticAssistSuppression> oldSuppressions,
            IEnumerable<INode<StaticCodeAnalysisProjectModelTreeItemModel>> nodes,
            long configSavedTimeStamp
        )
        {
            foreach (var oldSuppression in oldSuppressions)
            {
                filterPersistenceController.RemoveSuppression(oldSuppression);
            }

            var newSuppressions = CreateProjectModelFilter(nodes).ToList();
            LogProjectModelFilterToAnalytics(newSuppressions, oldSuppressions, configSavedTimeStamp);
        }

        private void LogProjectModelFilterToAnalytics(
            List<StaticAssistSuppression> newSuppressions,
            List<StaticAssistSuppression> oldSuppressions,
            long configSavedTimeStamp
        )
        {
            // Document and module suppressions are compared separately; any other element type is
            // ignored by both logs.
            LogDocumentFilterToAnalytics(newSuppressions, oldSuppressions, configSavedTimeStamp);
            LogModuleFilterToAnalytics(newSuppressions, oldSuppressions, configSavedTimeStamp);
        }

        private void LogDocumentFilterToAnalytics(
            IEnumerable<StaticAssistSuppression> newSuppressions,
            IEnumerable<StaticAssistSuppression> oldSuppressions,
            long configSavedTimeStamp
        )
        {
            // Both full lists of document IDs are passed on; working out which documents changed
            // is left to the analytics manager.
            var oldSuppressionsForAnalytics = oldSuppressions.Where(s => IsDocument(s.TypeOfElement))
                .Select(CreateDocumentIdForAnalytics).ToList();
            var newSuppressionsForAnalytics =
                newSuppressions.Where(s => IsDocument(s.TypeOfElement)).Select(CreateDocumentIdForAnalytics).ToList();

            analyticsManager.LogNewlyEnabledDocuments(oldSuppressionsForAnalytics, newSuppressionsForAnalytics,
                configSavedTimeStamp);
            analyticsManager.LogNewlyDisabledDocuments(oldSuppressionsForAnalytics, newSuppressionsForAnalytics,
                configSavedTimeStamp);
        }

        /// <summary>
        /// Needs an open project and a document-type suppression. It finds the owning user module
        /// with Single, which throws if zero or several modules match.
        /// </summary>
        private DocumentIdForAnalytics CreateDocumentIdForAnalytics(StaticAssistSuppression suppression)
        {
            if (!IsDocument(suppression.TypeOfElement))
            {
                throw new InvalidOperationException("Must be a document");
            }

            if (projectManager.Project == null)
            {
                throw new InvalidOperationException("App must be open");
            }

            IModule containingModule;
            if (suppression.TypeOfElement == TypeOfElement.DomainModel)
            {
                // For a domain model the suppression's ID is the domain model's own ID, so the
                // module is found by comparing against each module's DomainModel ID.
                var domainModel = suppression.Uuid;
                containingModule = projectManager.Project.GetModules(ModuleCategory.User)
                    .Single(m => m.DomainModel.ID == domainModel);
            }
            else
            {
                // Only user modules are searched, so a suppressed document outside them makes
                // Single throw.
                containingModule = projectManager.Project.GetModules(ModuleCategory.User).Single(m =>
                    m.GetDocuments(true, false).Any(d => d.ID == suppression.Uuid));
            }

            return new DocumentIdForAnalytics(suppression.Uuid, GetAnalyticsDocumentType(suppression.TypeOfElement),
                containingModule.ID);
        }

        private RecommendationAnalyticsDocumentType GetAnalyticsDocumentType(TypeOfElement type)
        {
            switch (type)
            {
                case TypeOfElement.DomainModel:
                    return RecommendationAnalyticsDocumentType.DomainModel;
                case TypeOfElement.Page:
                    return RecommendationAnalyticsDocumentType.Page;
                case TypeOfElement.Microflow:
                    return RecommendationAnalyticsDocumentType.Microflow;
                case TypeOfElement.Nanoflow:
                    return RecommendationAnalyticsDocumentType.Nanoflow;
                default:
                    // Callers filter with IsDocument first, so this branch is reached only if the
                    // two methods stop listing the same four types.
                    throw new InvalidOperationException($"Unhandled TypeElement {type}");
            }
        }

        /// <summary>
        /// These four types must match the cases in GetAnalyticsDocumentType, or
        /// CreateDocumentIdForAnalytics would throw.
        /// </summary>
        private bool IsDocument(TypeOfElement type)
        {
            return type == TypeOfElement.DomainModel ||
                   type == TypeOfElement.Page ||
                   type == TypeOfElement.Microflow ||
                   type == TypeOfElement.Nanoflow;
        }

        private void LogModuleFilterToAnalytics(
            IEnumerable<StaticAssistSuppression> newSuppressions,
            IEnumerable<StaticAssistSuppression> oldSuppressions,
            long configSavedTimeStamp
        )
        {
            var oldDisabledModules = oldSuppressions.Where(s => s.TypeOfElement == TypeOfElement.Module)
                .Select(s => s.Uuid).ToList();
            var newDisabledModules = newSuppressions.Where(s => s.TypeOfElement == TypeOfElement.Module)
                .Select(s => s.Uuid).ToList();

            // Except works as a set difference. With old {A, B} and new {B, C}, A is newly enabled
            // and C is newly disabled; duplicates collapse to one.
            var newlyEnabled = oldDisabledModules.Except(newDisabledModules).ToList();
            // Module events are logged only when the difference is non-empty, unlike best practice
            // events, which are always logged.
            if (newlyEnabled.Any())
            {
                analyticsManager.LogNewlyEnabledModules(newlyEnabled, configSavedTimeStamp);
            }

            var newlyDisabled = newDisabledModules.Except(oldDisabledModules).ToList();
            if (newlyDisabled.Any())
            {
                analyticsManager.LogNewlyDisabledModules(newlyDisabled, configSavedTimeStamp);
            }
        }

        /// <summary>
        /// Walks the tree depth first, adding a suppression for each disabled node to the
        /// controller as soon as it is found. Children are visited whether or not their parent is
        /// disabled, so a disabled parent and a disabled child both produce entries, parent first.
        /// </summary>
        private IEnumerable<StaticAssistSuppression> CreateProjectModelFilter(
            IEnumerable<INode<StaticCodeAnalysisProjectModelTreeItemModel>> nodes
        )
        {
            var suppressions = new List<StaticAssistSuppression>();

            foreach (var node in nodes)
            {
                var nodeModel = node.Object;
                if (!nodeModel.IsEnabled)
                {
                    var suppression = new StaticAssistSuppression
                    {
                        Uuid = nodeModel.Guid,
                        TypeOfElement = nodeModel.TypeOfElement
                    };
                    filterPersistenceController.AddSuppression(suppression);
                    suppressions.Add(suppression);
                }

                // The list is rebuilt after each node by appending that node's subtree results,
                // keeping the entries in parent-before-descendant order.
                suppressions = suppressions
                    .Concat(CreateProjectModelFilter(node.GetChildNodes()))
                    .ToList();
            }

            return suppressions;
        }

        private void UpdateDisabledBestPractices(
            IEnumerable<string> oldDisabledBestPractices,
            IEnumerable<INode<BestPracticeTreeItemModel>> nodes,
            long configSavedTimeStamp
        )
        {
            // Materialised before removal, so the same values are available later for the
            // analytics comparison.
            var oldDisabledBestPracticesList = oldDisabledBestPractices.ToList();
            foreach (var disabledBestPractice in oldDisabledBestPracticesList)
            {
                filterPersistenceController.RemoveDisabledBestPractices(disabledBestPractice);
            }

            // Passing false collects the codes of the disabled best-practice rows.
            var disabledBestPractices = ConvertNodesToBestPractices(nodes, false).ToList();
            CreateDisabledBestPractices(disabledBestPractices);
            LogBestPracticesToAnalytics(disabledBestPractices, oldDisabledBestPracticesList, configSavedTimeStamp);
        }

        private void LogBestPracticesToAnalytics(
            List<string> disabledBestPractices,
            List<string> oldDisabledBestPracticesList,
            long configSavedTimeStamp
        )
        {
            // Both logs are called even when a difference is empty; for example, old {X} and new
            // {X} give two empty sequences.
            var newlyEnabled = oldDisabledBestPracticesList.Except(disabledBestPractices);
            analyticsManager.LogNewlyEnabledBestPractices(newlyEnabled, configSavedTimeStamp);
            var newlyDisabled = disabledBestPractices.Except(oldDisabledBestPracticesList);
            analyticsManager.LogNewlyDisabledBestPractices(newlyDisabled, configSavedTimeStamp);
        }

        private void CreateDisabledBestPractices(IEnumerable<string> disabledBestPractices)
        {
            foreach (var disabledBestPractice in disabledBestPractices)
            {
                filterPersistenceController.AddDisabledBestPractices(disabledBestPractice);
            }
        }

        private IEnumerable<string> ConvertNodesToBestPractices(
            IEnumerable<INode<BestPracticeTreeItemModel>> nodes,
            bool isEnabled
        )
        {
            // Post-order: each node's descendant codes come before its own. Only CodeRow nodes
            // whose IsEnabled equals the requested state contribute a code, and other kinds only
            // pass through their children's results.
            return nodes.SelectMany(n =>
            {
                var childBestPractices = ConvertNodesToBestPractices(n.GetChildNodes(), isEnabled).ToList();
                if (n.Object.IsEnabled == isEnabled &&
                    n.Object.Kind == BestPracticeTreeItemKind.CodeRow)
                {
                    return childBestPractices.Concat(new[] {n.Object.Code});
                }

                return childBestPractices;
            });
        }

        /// <summary>
        /// Public so that callers can use the same warning presentation as the consistency-error
        /// case above.
        /// </summary>
        public void ShowWarningDialog(string title, string message)
        {
            dialogs.ShowWarning(title, message);
        }
    }
}
