/*
 * Shows a tool-window panel with performance recommendations in a tree, plus a toolbar for running
 * an inspection, limiting results to the active tab and opening the configuration. The constructor
 * subscribes to editor, background-checker, recommendation-manager and project events. Most of
 * these either rebuild the tree from the retriever (RefreshRecommendations) or swap in an empty
 * one (ResetGridPanel). Each rebuild puts a new RecommendationsTree into the one shared panel,
 * fits its columns to the control width, and shows or hides the badge. Read and suppressed states
 * go to the persistence controllers first and are then copied onto a tree item found by searching
 * the current tree. While a single fix runs, isFixing keeps structure-change events from clearing
 * the tree.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Recommendations;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StyleSheet = Zenranix.Modeler.Core.View.DomainModels.StyleSheet;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    /// <summary>
    /// The tree builder receives this instance as its click handler, so clicks on tree items come
    /// back through the public OnClick and OnDoubleClick methods below.
    /// </summary>
    public class PerformanceBotPanelControl : ToolWindowControl, IRecommendationsTreeItemClickHandler
    {
        /// <summary>
        /// Used only as a floor when AllocateRemainingWidth shrinks the last resizable column to
        /// zero or below.
        /// </summary>
        private const int MIN_COLUMN_WIDTH = 20;
        private const string CANNOT_INSPECT_PROJECT_MESSAGE = "ObleVio Performance Bot cannot inspect your app while there are consistency errors. Please resolve them and try again.";
        private const string CANNOT_INSPECT_PROJECT_TITLE = "Cannot inspect the app";

        /// <summary>
        /// Set by every BuildRecommendationsTree and shown by DisplayBadge. ResetGridPanel leaves
        /// it unchanged and hides the badge instead.
        /// </summary>
        private int recommendationCount;

        private readonly IPerformanceBotViewParameterObject parameters;
        private readonly Panel panel;
        /// <summary>
        /// Replaced on every rebuild. The item search and the column resizing always read the
        /// current instance.
        /// </summary>
        private RecommendationsTree recommendationsTree;
        /// <summary>
        /// Null until the first CreateToolBar call, and IsLimitedToCurrentTab reads null as false.
        /// So the first tree built in the constructor is never limited to the current tab.
        /// </summary>
        private ToggleButtonViewModel limitToCurrentTabButton;
        private ButtonViewModel inspectNowButton;
        private readonly PerformanceBotPanelViewModel panelViewModel;
        /// <summary>
        /// True only while a single-recommendation fix is awaited. During that time
        /// OnAfterProjectStructureChanged returns early instead of emptying the tree.
        /// </summary>
        private bool isFixing;

        public PerformanceBotPanelControl(PerformanceBotPanelViewModel panelViewModel, IPerformanceBotViewParameterObject parameters)
        {
            this.parameters = parameters;

            this.panelViewModel = panelViewModel;
            DataContext = panelViewModel;

            // These subscriptions drive every later update of the panel. The constructor is the
            // only place they are attached.
            parameters.TabbedEditorManager.ActiveEditorChanged += ActiveEditorChanged;
            parameters.BackgroundChecker.CheckStarted += BackgroundChecker_CheckStarted;
            parameters.BackgroundChecker.CheckStopped += BackgroundChecker_CheckStopped;
            parameters.RecommendationsManager.ShowRecommendationsRequested += RecommendationsManager_ShowRecommendationsRequested;
            parameters.ProjectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
            parameters.ProjectManager.ProjectClosed += OnProjectClosed;

            // Order matters: the tree must exist before panel wraps it, and panel must exist
            // before CreatePanelContent places it. The toggle that UpdateLimitToCurrentTabState
            // touches is only created inside CreatePanelContent.
            BuildRecommendationsTree();
            // The panel stays the same container for the control's lifetime. Rebuilds change only
            // panel.Content, so the surrounding layout can hold on to it.
            panel = new Panel { Content = recommendationsTree };
            Content = CreatePanelContent(EtoIcons.ZenranixAssistRunSolid);
            UpdateLimitToCurrentTabState();
        }

        private void BackgroundChecker_CheckStarted()
        {
            // The inspect button stays disabled while a background check runs.
            EnableRecommendationButtons(false);
        }

        private void BackgroundChecker_CheckStopped()
        {
            EnableRecommendationButtons(true);
        }

        private void ResetGridPanel()
        {
            // The controller cache is cleared before the empty tree is built, so later cached
            // lookups start from nothing.
            parameters.Controller.ResetCache();
            BuildRecommendationsTreeWith(Enumerable.Empty<PerformanceBotRecommendationModel>());
            panel.Content = recommendationsTree;
            ResizeRecommendationsTree(true);
            HideBadge();
        }

        private void EnableRecommendationButtons(bool isEnabled)
        {
            // Runs on the GUI thread executor because it changes button state and Content.
            parameters.GuiThreadExecutor.Execute(() => {
                inspectNowButton.Enabled = isEnabled;
                if (isEnabled)
                {
                    // Rebuilding the content swaps the inspect icon for a disabled look while
                    // consistency errors remain; it also recreates the toolbar and its button view
                    // models, so the new toggle is set to follow the active document again.
                    Content = HasErrors ? CreatePanelContent(EtoIcons.ZenranixAssistRunSolidDisable) : CreatePanelContent(EtoIcons.ZenranixAssistRunSolid);
                    UpdateLimitToCurrentTabState();
                }
            });
        }

        private void DisplayBadge()
        {
            // Without a tool window view model there is nowhere to show the badge, so the method
            // does nothing.
            if (panelViewModel.ToolWindowViewModel == null)
            {
                return;
            }

            parameters.GuiThreadExecutor.Execute(() => {
                panelViewModel.ToolWindowViewModel.ShowBadge = true;
                panelViewModel.ToolWindowViewModel.BadgeColor = StyleSheet.RecommendationColor;
                // Shows the count from the most recent BuildRecommendationsTree, not the number of
                // unread items.
                panelViewModel.ToolWindowViewModel.BadgeValue = recommendationCount;
            });
        }

        private void HideBadge()
        {
            if (panelViewModel.ToolWindowViewModel == null)
            {
                return;
            }

            parameters.GuiThreadExecutor.Execute(() => {
                panelViewModel.ToolWindowViewModel.ShowBadge = false;
            });
        }

        private Control CreatePanelContent(Image icon)
        {
            // The toolbar keeps its natural height, while the panel item has Expand set so it
            // fills the remaining space.
            return new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Items = {
                            CreateToolBar(icon),
                new StackLayoutItem(panel, false) { Expand = true }
                    }
            };
        }

        /// <summary>
        /// Replaces inspectNowButton and limitToCurrentTabButton every time it is called, so
        /// handlers attach to the new toggle, which keeps the old one's checked state.
        /// </summary>
        private Control CreateToolBar(Image icon)
        {
            var toolbar = new Zenranix.Modeler.Controls.ToolBar.ToolBar();

            inspectNowButton = toolbar.AddButton(icon, new Command(RecommendationsButtonClicked), "Inspect now", "Show recommendations to improve performance", ToolBarItemAlignment.Left);

            toolbar.AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
            // The initial checked value is read through the old limitToCurrentTabButton, because
            // the arguments are evaluated before the field is reassigned.
            limitToCurrentTabButton = toolbar.AddToggleButton(EtoIcons.Page, "Limit to current tab", "Show recommendations for the current tab", IsLimitedToCurrentTab, alignment: ToolBarItemAlignment.Left);
            // Any property change on the toggle reaches this handler, which filters for Checked.
            limitToCurrentTabButton.PropertyChanged += LimitToCurrentTabButtonClicked;

            toolbar.AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
            toolbar.AddButton(EtoIcons.Settings, new Command(ConfigurationButtonClicked), "Configuration", "App model and best practice configuration", ToolBarItemAlignment.Right);

            return toolbar;
        }

        private void BuildRecommendationsTree()
        {
            // Read and suppressed settings are loaded before the tree builder reads them from
            // these controllers.
            parameters.ToReadController.LoadSettings();
            parameters.SuppressPersistence.LoadSettings();

            // With errors, or before the checker has any problems report, only cached results are
            // shown; otherwise the retriever produces fresh ones. The result is materialised once
            // so it can be counted and built from.
            var recommendations = HasErrors ? parameters.RecommendationsRetriever.GetRecommendationsFromCache(IsLimitedToCurrentTab).ToList() : parameters.RecommendationsRetriever.GetRecommendations(IsLimitedToCurrentTab).ToList();

            if (!HasErrors)
            {
                // Stored read and suppressed entries are pruned against the full unfiltered list.
                // This only happens when fresh results are fetched.
                var nonFilteredRecommendations = parameters.RecommendationsRetriever.GetNonFilteredRecommendations();
                ClearObsoleteRecommendationsFromUserSettings(nonFilteredRecommendations);
            }

            BuildRecommendationsTreeWith(recommendations);
            // This is the number of filtered recommendations, so limiting to the current tab
            // lowers the badge value.
            recommendationCount = recommendations.Count();
        }

        private void ClearObsoleteRecommendationsFromUserSettings(IEnumerable<Interfaces.PerformanceBotRecommendation> nonFilteredRecommendations)
        {
            var recommendations = nonFilteredRecommendations.ToList();

            parameters.ToReadController.RemoveObsoleteEntries(recommendations);
            parameters.SuppressPersistence.RemoveObsoleteRecommendations(recommendations);
        }

        private void BuildRecommendationsTreeWith(IEnumerable<PerformanceBotRecommendationModel> recommendations)
        {
            var treeBuilder = new RecommendationsTreeItemModelBuilder(parameters.Controller.CodeDescriptions, parameters.Controller.DocumentationUrls, this, parameters.ToReadController, parameters.SuppressPersistence);
            var treeItems = treeBuilder.Build(recommendations);

            recommendationsTree = new RecommendationsTree(treeItems);
        }

        /// <summary>
        /// False when no toggle exists yet.
        /// </summary>
        private bool IsLimitedToCurrentTab => limitToCurrentTabButton?.Checked ?? false;

        /// <summary>
        /// A null Problems counts as having errors, so inspection is refused until the background
        /// checker has reported.
        /// </summary>
        private bool HasErrors => (parameters.BackgroundChecker.Problems == null) || parameters.BackgroundChecker.Problems.HasErrors;

        /// <summary>
        /// The tree is rebuilt, put into the panel, resized across all columns, and then the badge
        /// is shown.
        /// </summary>
        private void RefreshRecommendations()
        {
            BuildRecommendationsTree();
            panel.Content = recommendationsTree;
            ResizeRecommendationsTree(true);
            DisplayBadge();
        }

        /// <summary>
        /// Returns None when there is no active document or it is not a Common.IDocument.
        /// </summary>
        private Option<Common.IDocument> GetActiveDocument()
        {
            var activeDocument = parameters.DocumentManager.GetActiveDocument();
            if (activeDocument is Common.IDocument document)
            {
                return Option.Some(document);
            }

            return Option.None;
        }

        /// <summary>
        /// With no document the toggle is both disabled and unchecked, so limiting cannot apply to
        /// a tab that does not exist.
        /// </summary>
        private void UpdateLimitToCurrentTabState()
        {
            if (!GetActiveDocument().HasValue)
            {
                limitToCurrentTabButton.Enabled = false;
                limitToCurrentTabButton.Checked = false;
            }
            else
            {
                limitToCurrentTabButton.Enabled = true;
            }
        }

        private void RecommendationsButtonClicked(object sender, EventArgs e)
        {
            // Shows a warning instead of inspecting while the checker reports errors or has no
            // report.
            if (HasErrors)
            {
                parameters.Prompter.ShowWarningDialog(CANNOT_INSPECT_PROJECT_TITLE, CANNOT_INSPECT_PROJECT_MESSAGE);
                return;
            }

            RefreshRecommendations();
        }

        private void ConfigurationButtonClicked(object sender, EventArgs e)
        {
            // The dialog reports whether any setting changed; the tree is rebuilt only in that
            // case.
            var hasChangedSettings = parameters.Prompter.ShowPerformanceBotConfigurationDialog(parameters.ProjectManager.Project);
            if (hasChangedSettings)
            {
                RefreshRecommendations();
            }
        }

        private void ActiveEditorChanged(Common.ITabbedEditor activeEditor)
        {
            // This runs first so that IsLimitedToCurrentTab sees the toggle already cleared when
            // no document is active.
            UpdateLimitToCurrentTabState();

            // Switching tabs while the view is unlimited leaves the tree as it is.
            if (IsLimitedToCurrentTab)
            {
                RefreshRecommendations();
            }
        }

        private void LimitToCurrentTabButtonClicked(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only changes to Checked trigger a rebuild; Enabled and other property changes are
            // ignored.
            if (args.PropertyName != "Checked")
            {
                return;
            }

            RefreshRecommendations();
        }

        /// <summary>
        /// Uses only the controller's cache for the document object, and does nothing when there is
        /// no entry or the entry is empty.
        /// </summary>
        private async void RecommendationsManager_ShowRecommendationsRequested(Common.IDocumentObject obj)
        {
            var recommendationsOption = parameters.Controller.GetCachedRecommendationsByDocument(obj);

            if (recommendationsOption.HasValue && recommendationsOption.Value.Any())
            {
                await ShowAssistPromptForAsync(recommendationsOption.Value.ToList());
            }
        }

        private async Task ShowAssistPromptForAsync(List<Interfaces.PerformanceBotRecommendation> recommendations)
        {
            // One recommendation opens the single-fix prompt; two or more open the list dialog.
            if (recommendations.Count() == 1)
            {
                await OnClickViewRecommendationAsync(recommendations.First());
            }
            else
            {
                await OnClickViewRecommendationsAsync(recommendations);
            }
        }

        public async Task OnClickViewRecommendationAsync(Interfaces.PerformanceBotRecommendation recommendation)
        {
            // The recommendation is marked read whatever the user picks. The fix runs only if a
            // fixer was returned.
            var fixerOption = parameters.Prompter.AskUserToApplyRecommendedFix(recommendation, HasErrors);

            OnClickMarkAsRead(recommendation);

            if (fixerOption.HasValue)
            {
                // The flag covers the whole awaited fix, including the refresh that
                // FixTheProblemAsync schedules at its end.
                this.isFixing = true;
                await FixTheProblemAsync(fixerOption.Value, recommendation);
                this.isFixing = false;
            }
        }

        public void OnDoubleClickRecommendation(Interfaces.PerformanceBotRecommendation recommendation)
        {
            recommendation.CauseLocation.GoTo();
        }

        private async Task OnClickViewRecommendationsAsync(IEnumerable<Interfaces.PerformanceBotRecommendation> recommendations)
        {
            // The dialog runs the fixes itself through the fix controller. Its result says which
            // items were read and whether any fix was applied.
            var result = await parameters.Prompter.AskUserToApplyFixForRecommendationsAsync(recommendations, HasErrors, parameters.FixController, parameters.Controller);

            parameters.GuiThreadExecutor.Execute(() => {
                MarkAsRead(result.RecommendationsRead);

                if (result.DidApplyFix)
                {
                    // The tree is rebuilt only after an applied fix; marking items read updates
                    // them in place.
                    RefreshRecommendations();
                }
            });
        }

        public void OnClickMarkAsRead(Interfaces.PerformanceBotRecommendation problem)
        {
            // The second argument is the new to-read flag, so false marks the item as read.
            MarkAsRead(problem, false);
        }

        public void OnClickSuppress(Interfaces.PerformanceBotRecommendation problem)
        {
            Suppress(problem);
        }

        public void OnClickUnsuppress(Interfaces.PerformanceBotRecommendation problem)
        {
            Unsuppress(problem);
        }

        private void Unsuppress(Interfaces.PerformanceBotRecommendation problem)
        {
            var recommendationTreeItemOption = FindRecommendationTreeItemFor(problem);

            if (recommendationTreeItemOption.HasValue)
            {
                // Persistence is changed only when the recommendation is in the current tree. The
                // item is then updated and redrawn, and listeners of active recommendations are
                // notified.
                parameters.SuppressPersistence.Unsuppress(problem);
                recommendationTreeItemOption.Value.Suppressed = false;
                recommendationTreeItemOption.Value.RaiseWasUpdated();
                parameters.Controller.RaiseActiveRecommendationsChanged();
            }
        }

        public void OnClickMarkAsUnread(Interfaces.PerformanceBotRecommendation problem)
        {
            MarkAsRead(problem, true);
        }

        private void MarkAsRead(IEnumerable<Interfaces.PerformanceBotRecommendation> recommendations)
        {
            // Each recommendation is handled on its own; any that are not in the current tree are
            // skipped.
            recommendations.ForEach(r => MarkAsRead(r, false));
        }

        /// <summary>
        /// A recommendation with no item in the current tree is neither persisted nor updated.
        /// </summary>
        private void MarkAsRead(Interfaces.PerformanceBotRecommendation problem, bool isToRead)
        {
            var recommendationTreeItemOption = FindRecommendationTreeItemFor(problem);

            if (recommendationTreeItemOption.HasValue)
            {
                parameters.ToReadController.MarkAsRead(problem, isToRead);
                recommendationTreeItemOption.Value.IsToRead = isToRead;
                recommendationTreeItemOption.Value.RaiseWasUpdated();
            }
        }

        private void Suppress(Interfaces.PerformanceBotRecommendation problem)
        {
            var recommendationTreeItemOption = FindRecommendationTreeItemFor(problem);

            if (recommendationTreeItemOption.HasValue)
            {
                // Mirrors Unsuppress with the opposite flag: persisted first, then the item is
                // marked and redrawn, and the change is raised.
                parameters.SuppressPersistence.Suppress(problem);
                recommendationTreeItemOption.Value.Suppressed = true;
                recommendationTreeItemOption.Value.RaiseWasUpdated();
                parameters.Controller.RaiseActiveRecommendationsChanged();
            }
        }

        private Option<RecommendationsTreeItemModel> FindRecommendationTreeItemFor(Interfaces.PerformanceBotRecommendation problem)
        {
            return FindRecommendationTreeItemFor(problem, recommendationsTree.ViewModel.Nodes);
        }

        /// <summary>
        /// A node matches when it carries a recommendation equal to the problem; otherwise the
        /// search descends into its child nodes.
        /// </summary>
        private Option<RecommendationsTreeItemModel> FindRecommendationTreeItemFor(Interfaces.PerformanceBotRecommendation problem, INode<RecommendationsTreeItemModel> node)
        {
            if (node.Object.Recommendation.HasValue && node.Object.Recommendation.Value == problem)
            {
                return node.Object;
            }

            return FindRecommendationTreeItemFor(problem, node.GetChildNodes());
        }

        private Option<RecommendationsTreeItemModel> FindRecommendationTreeItemFor(Interfaces.PerformanceBotRecommendation problem, IEnumerable<INode<RecommendationsTreeItemModel>> nodes)
        {
            // At most one sibling subtree may contain the problem. SingleOrDefault throws
            // InvalidOperationException if two do.
            var recommendationTreeItem = nodes.SingleOrDefault(n => FindRecommendationTreeItemFor(problem, n).HasValue);

            if (recommendationTreeItem != null)
            {
                return recommendationTreeItem.Object;
            }

            return Option.None;
        }

        private async Task FixTheProblemAsync(Interfaces.Fixers.IStaticCodeAnalysisFixer fixer, Interfaces.PerformanceBotRecommendation problem)
        {
            await parameters.FixController.FixTheProblemAsync(fixer, problem, parameters.Controller);
            // The refresh is sent to the GUI thread because the code after the await may resume on
            // another thread.
            parameters.GuiThreadExecutor.Execute(RefreshRecommendations);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Every size change scales the resizable columns to the new width.
            ResizeRecommendationsTree(true);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With false, no column is marked last resizable, so on load only the tree width is
            // set to the control width.
            ResizeRecommendationsTree(false);
        }

        private void ResizeRecommendationsTree(bool resizeAllColumns)
        {
            // Throws unless the tree has exactly one TreeControlBase child.
            var grid = (TreeControlBase)recommendationsTree.Children.Single(c => c is TreeControlBase);
            // The widths are captured before any change, so currentTotalWidth stays the old total
            // while columns are rescaled.
            var columnsIndexesAndWidth = grid.Columns.Select((c, i) => (i, c.Width)).ToList();
            var currentTotalWidth = columnsIndexesAndWidth.Select(c => c.Width).Sum();
            Option<GridColumn> lastResizable = Option.None;

            if (resizeAllColumns)
            {
                foreach (var item in columnsIndexesAndWidth)
                {
                    var column = grid.Columns.ElementAt(item.i);
                    // Only resizable columns that are not auto-sized are scaled, and the last one
                    // seen takes up any leftover width.
                    if (column.Resizable && !column.AutoSize)
                    {
                        // Example: a 100-wide column in a 400 total with a control width of 600
                        // becomes 100 * 600 / 400 = 150.
                        column.Width = ResizeProportionately(column.Width, currentTotalWidth, Width);
                        lastResizable = column;
                    }
                }
            }

            AllocateRemainingWidth(grid, lastResizable);
            recommendationsTree.Width = Width;
        }

        private void AllocateRemainingWidth(TreeControlBase tree, Option<GridColumn> lastResizable)
        {
            var usedWidth = tree.Columns.Select(c => c.Width).Sum();
            // The leftover comes from integer truncation and from columns that were not scaled.
            var remainingWidth = Width - usedWidth;
            var padding = 1;
            
            if (remainingWidth > 0 && lastResizable.HasValue)
            {
                // Example: Width 600 with 598 used leaves 2, so the last column grows by 1 and one
                // pixel of padding stays free.
                lastResizable.Value.Width += remainingWidth - padding;
            }
            else if (remainingWidth < 0 && lastResizable.HasValue)
            {
                // Example: Width 600 with 610 used gives -10, so the last column shrinks by 11. A
                // result of zero or less is reset to MIN_COLUMN_WIDTH.
                lastResizable.Value.Width += (remainingWidth - padding);
                if (lastResizable.Value.Width <= 0)
                {
                    lastResizable.Value.Width = MIN_COLUMN_WIDTH;
                }
            }
        }

        private int ResizeProportionately(int width, int currentTotalWidth, int newTotalWidth)
        {
            // Guards against division by zero when all columns report zero width.
            if (currentTotalWidth == 0)
            {
                return width;
            }

            // Multiplying before dividing keeps integer precision; the result is truncated toward
            // zero.
            return (width * newTotalWidth) / currentTotalWidth;
        }

        private void OnProjectClosed(Core.IProject project, bool bClosed)
        {
            // Settings are saved before the controller cache and the tree are cleared.
            parameters.Persistence.SaveSettings();
            ResetGridPanel();
        }

        private void OnAfterProjectStructureChanged()
        {
            // Structure changes caused by a running fix are ignored; the fix path refreshes the
            // tree itself afterwards.
            if (isFixing)
            {
                return;
            }

            parameters.Persistence.SaveSettings();
            ResetGridPanel();
        }
    }
}
