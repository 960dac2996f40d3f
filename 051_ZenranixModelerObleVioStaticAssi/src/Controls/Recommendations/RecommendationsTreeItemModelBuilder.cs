/*
 * Turns a flat list of recommendations into a two-level tree: one group node for each distinct
 * code, sorted by code, with that code's recommendations beneath it. Group labels and
 * documentation URLs come from the two dictionaries passed in. Each child row copies its text from
 * its recommendation and asks the persistence controllers for its to-read and suppressed state.
 * Group models are subscribed so that any property change rebuilds the whole tree and keeps each
 * group's view state. A shared isRebuilding flag stops builds and rebuilds from nesting, and
 * activation is forwarded to the click handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Recommendations;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations
{
    internal class RecommendationsTreeItemModelBuilder
    {
        /// <summary>
        /// Both dictionaries are keyed by recommendation code and must contain every code that
        /// reaches Build, or the indexer lookup throws.
        /// </summary>
        public RecommendationsTreeItemModelBuilder(IReadOnlyDictionary<string, string> codeDescriptions, IReadOnlyDictionary<string, string> documentationUrls, IRecommendationsTreeItemClickHandler clickHandler, IToReadPersistenceController toReadController, ISuppressStatePersistenceController suppressStatePersistenceController)
        {
            this.codeDescriptions = codeDescriptions;
            this.clickHandler = clickHandler;
            this.toReadController = toReadController;
            this.suppressStatePersistenceController = suppressStatePersistenceController;
            this.documentationUrls = documentationUrls;
        }

        /// <summary>
        /// The filter and toolbar are hidden. The Activated handler is attached once for each built
        /// view model, and later rebuilds replace only its Nodes.
        /// </summary>
        public TreeViewModel<RecommendationsTreeItemModel> Build(IEnumerable<PerformanceBotRecommendationModel> recommendations)
        {
            TreeViewModel<RecommendationsTreeItemModel> treeViewModel = new TreeViewModel<RecommendationsTreeItemModel>(null) {ShowFilter = false, ShowToolbar = false};
            
            treeViewModel.Nodes = CreateTreeNodes(recommendations, treeViewModel);
            treeViewModel.Activated += OnViewModelActivated;

            return treeViewModel;
        }

        /// <summary>
        /// Only the first activated node is handled. Group rows are built without a Recommendation
        /// or ClickHandler, so they return early, and suppressed rows are ignored as well.
        /// </summary>
        private static void OnViewModelActivated(IEnumerable<INode<RecommendationsTreeItemModel>> obj)
        {
            List<INode<RecommendationsTreeItemModel>> selectedNodes = obj.ToList();
            
            if (!selectedNodes.Any())
            {
                return;
            }
            
            RecommendationsTreeItemModel? recommendationsTreeItemModel = selectedNodes.First().Object;
            Option<IRecommendationsTreeItemClickHandler> recommendationTreeItemClickHandlerOption = recommendationsTreeItemModel.ClickHandler;

            if (!recommendationTreeItemClickHandlerOption.HasValue)
            {
                return;
            }
            

            if (recommendationsTreeItemModel.Recommendation.HasValue && !recommendationsTreeItemModel.Suppressed)
            {
                recommendationTreeItemClickHandlerOption.Value.OnDoubleClickRecommendation(
                    recommendationsTreeItemModel.Recommendation.Value);
            }
        }
        

        /// <summary>
        /// A recommendation counts as auto-fixable when at least one fixer reports that it can fix
        /// it.
        /// </summary>
        private static bool IsRecommendationAutoFixable(PerformanceBotRecommendation recommendation)
        {
            return recommendation.GetFixersThatCanFix().Any();
        }
        
        private IEnumerable<RecommendationsTreeNode> CreateTreeNodes(IEnumerable<PerformanceBotRecommendationModel> recommendations, TreeViewModel<RecommendationsTreeItemModel> treeViewModel)
        {
            // Unlike RebuildTree, which returns early, a call made while a build is in progress
            // throws.
            if (isRebuilding)
            {
                throw new InvalidOperationException("Unexpected: tree should not be rebuilding");
            }

            // The flag stays set during the core build, so property changes raised while nodes are
            // created do not start a nested rebuild.
            isRebuilding = true;
            var result = CreateTreeNodesCore(recommendations, treeViewModel);
            isRebuilding = false;
            return result;
        }

        private IEnumerable<RecommendationsTreeNode> CreateTreeNodesCore(IEnumerable<PerformanceBotRecommendationModel> recommendations, TreeViewModel<RecommendationsTreeItemModel> treeViewModel)
        {
            // The list is materialized once because it is walked again for every group and is
            // captured by the rebuild subscription.
            List<PerformanceBotRecommendationModel> recommendationsList = recommendations.ToList();
            
            // Example: codes B, A, B give the groups A then B. Only group models get the rebuild
            // subscription; child rows do not.
            var resultNodes = recommendationsList
                .Select(r => r.Code).Distinct().OrderBy(g => g)
                .Select(g => new RecommendationsTreeNode(SubscribeToModelChanged(
                    new RecommendationsTreeItemModel
                        {
                            Code = g,
                            Label = this.codeDescriptions[g],
                            DocumentationUrl = this.documentationUrls[g]
                        }, treeViewModel, recommendationsList))).ToList();

            resultNodes.ForEach(g =>
            {
                List<RecommendationsTreeItemModel> suppressedRecommendations = new List<RecommendationsTreeItemModel>();
                List<RecommendationsTreeItemModel> unsuppressedRecommendations = new List<RecommendationsTreeItemModel>();
                // Rows are split by suppressed state so that unsuppressed rows come first.
                // Example: three B rows with one suppressed give SetAsGroup(2), and the suppressed
                // row is appended last.
                recommendationsList.Where(r => r.Code == g.Object.Code).ForEach(r =>
                {
                    RecommendationsTreeItemModel treeItemModel = new RecommendationsTreeItemModel
                    {
                        Code = r.Code,
                        Label = r.Message,
                        Document = r.DocumentText,
                        Element = r.ElementText,
                        Module = r.ModuleText,
                        AutoFixable = RecommendationsTreeItemModelBuilder.IsRecommendationAutoFixable(r.OriginalRecommendation),
                        IsToRead = toReadController.IsToRead(r.OriginalRecommendation),
                        Suppressed = suppressStatePersistenceController.IsSuppressed(r.OriginalRecommendation),
                        Recommendation = r.OriginalRecommendation,
                        ClickHandler = Option.Some(clickHandler),
                        DocumentationUrl = r.DocumentationUrl,
                    };
                    if (treeItemModel.Suppressed)
                    {
                        suppressedRecommendations.Add(treeItemModel);
                    }
                    else
                    {
                        unsuppressedRecommendations.Add(treeItemModel);
                    }
                });
                unsuppressedRecommendations.ForEach(r => { g.Add(new RecommendationsTreeNode(r)); } );
                // This is called between the two additions, so the count covers only unsuppressed
                // children.
                g.Object.SetAsGroup(g.GetChildNodes().Count);
                suppressedRecommendations.ForEach(r => { g.Add(new RecommendationsTreeNode(r)); });
            });

            return resultNodes;
        }
        
        private RecommendationsTreeItemModel SubscribeToModelChanged(RecommendationsTreeItemModel model, TreeViewModel<RecommendationsTreeItemModel> treeViewModel, IEnumerable<PerformanceBotRecommendationModel> recommendations)
        {
            // The handler captures this view model and the original recommendation list, so a
            // rebuild reuses the same recommendations and only rereads their persisted to-read and
            // suppressed states.
            model.PropertyChanged += (sender, args) => RebuildTree(treeViewModel, recommendations);
            return model;
        }

        private void RebuildTree(TreeViewModel<RecommendationsTreeItemModel> treeViewModel, IEnumerable<PerformanceBotRecommendationModel> recommendations)
        {
            // Re-entrant calls, including any change events raised by models during a build,
            // return without doing anything.
            if (isRebuilding)
            {
                return;
            }

            isRebuilding = true;
            RebuildTreeCore(treeViewModel, recommendations);
            isRebuilding = false;
        }

        private void RebuildTreeCore(TreeViewModel<RecommendationsTreeItemModel> treeViewModel, IEnumerable<PerformanceBotRecommendationModel> recommendations)
        { 
            // Pairs each current group's label with its view state. The pairs are read before
            // Nodes is replaced below, so they describe the old tree.
            var nodeStates = treeViewModel.Nodes.Select(n => (n.Label, n.ViewState));

            List<RecommendationsTreeNode> resultNodes = CreateTreeNodesCore(recommendations, treeViewModel).ToList();
            
            resultNodes.ForEach(n =>
            {
                // Single expects exactly one old group with the same label and throws otherwise,
                // so group labels must be distinct.
                var (_, nodeViewState) = nodeStates.Single(ns => ns.Item1 == n.Label);
                n.ViewState = nodeViewState;
            });
            
            // Assigning the new list replaces the whole tree; child rows get fresh models, and
            // only the groups' view state is carried over.
            treeViewModel.Nodes = resultNodes;
        }

        private bool isRebuilding;
        private readonly IReadOnlyDictionary<string, string> codeDescriptions;
        private readonly IRecommendationsTreeItemClickHandler clickHandler;
        private readonly IToReadPersistenceController toReadController;
        private readonly ISuppressStatePersistenceController suppressStatePersistenceController;
        private readonly IReadOnlyDictionary<string, string> documentationUrls;
    }
}
