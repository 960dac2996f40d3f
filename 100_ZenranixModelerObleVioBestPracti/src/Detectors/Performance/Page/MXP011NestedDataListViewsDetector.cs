/*
 * Finds chains of list and data views nested inside each other on pages and reports each chain
 * whose starting view sits more than two views deep. Pages holding more than two such views in
 * total are gathered first, and their views are flattened and reversed. Each view not yet visited
 * then starts an outward walk in PopulateWidgetStacks, which records each view on the chain with
 * its depth, counting from the outermost view as 1. CreateRecommendationsFromStacks turns every
 * chain whose starting view exceeds the threshold into one recommendation, with no fixer attached.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;

using BestPracticeBotDocCategoryToUrl = Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.BestPracticeBotDocCategoryToUrl;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Page {
    [Service]
    class MXP011NestedDataListViewsDetector : SingleBestPracticeDetectorBase {
        /// <summary>
        /// A depth above 2 is reported, so an outer view holding two further nested levels, three
        /// views in all, triggers a recommendation.
        /// </summary>
        private const int NESTED_VIEW_THRESHOLD = 2;

        private const string MXP011 = "MXP011";
        private const string L2HowToFix = "Consider transferring some information to another page, for example, you can use a pop-up page.";

        private static string ShortDescription(string name, bool isList) => $"Using too many levels of nesting for a {(isList ? "list" : "data")} view '{name}'.";

        private static string L2Identified(string name, bool isList) => $"{MXP011}: A deeply nested {(isList ? "list" : "data")} view '{name}' is used on a page.";

        private static string L2PotentialImpact(bool isList) => "Using two or more levels of nesting for a " + (isList ? "list" : "data") + " view may result in poor page performance due to the increased number of requests and transferred data volume.";

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context) {
            // The filter counts all views on a page, not their depth, so it only drops pages with
            // at most two views, which cannot contain a chain of three. The cancellation flag is
            // read per page while the query is enumerated.
            var viewsInPage =
                from p in context.Project.GetDocuments<Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page>().Select(GetViewsInDocument)
                where !context.Progress.IsInspectionCancelled && ExceedsThreshold(p.Count())
                    select p;

            // Reversing the flattened list decides which views start a chain, since a view already
            // passed by an earlier outward walk is skipped as a starting point.
            return GetRecommendations(viewsInPage.SelectMany(p => p).Reverse());
        }

        private IEnumerable<BestPracticeBotRecommendation> GetRecommendations(IEnumerable<EntityWidget> widgetsInPage) {
            var widgetsVisited = new List<IDocumentObject>();
            var stackList = new List<Dictionary<IDocumentObject, int>>();

            foreach (var view in widgetsInPage) {
                var widgetStackNestingLevel = new Dictionary<IDocumentObject, int>();

                // A view already on a recorded chain gets no chain of its own. Sibling views that
                // share ancestors each start a chain, though, so one ancestor can appear in
                // several stacks.
                if (!widgetsVisited.Contains(view)) {
                    PopulateWidgetStacks(view, widgetsVisited, widgetStackNestingLevel);
                    stackList.Add(widgetStackNestingLevel);
                }
            }
            return CreateRecommendationsFromStacks(stackList);
        }

        private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationsFromStacks(List<Dictionary<IDocumentObject, int>> stackList) {
            var recommendations = new List<BestPracticeBotRecommendation>();

            foreach (var stack in stackList) {
                // The first entry is taken as the starting view, and its level counts every view
                // on its chain. For example, A inside B inside C gives {A:3, B:2, C:1}, so A is
                // reported with no extra usages.
                var container = stack.FirstOrDefault();
                if (ExceedsThreshold(container.Value)) {
                    var usageLocations = new List<IDocumentObject>();

                    // Entry 0 is the starting view, so only later entries above the threshold
                    // become usage locations. With D > C > B > A the levels are A:4, B:3, C:2,
                    // D:1, so B is listed.
                    for (int j = 1; j < stack.Count; j++) {
                        if (ExceedsThreshold(stack.ElementAt(j).Value)) {
                            usageLocations.Add(stack.ElementAt(j).Key);
                        }
                    }

                    if (container.Key is EntityWidget viewWidget) {
                        recommendations.Add(CreateRecommendationFor(viewWidget, usageLocations));
                    }
                }
            }

            return recommendations;
        }

        private static void PopulateWidgetStacks(EntityWidget container, List<IDocumentObject> visitedWidgets, Dictionary<IDocumentObject, int> widgetNestingLevelDictionary) {
            // The walk climbs GetUntypedContainer from the starting view up to the owning
            // document, so the starting view itself is handled first and gets the highest level.
            for (IDocumentObject currentWidgetStackTop = container; currentWidgetStackTop != container.GetDocument(); currentWidgetStackTop = currentWidgetStackTop.GetUntypedContainer()) {
                if (IsSupportedView(currentWidgetStackTop)) {
                    visitedWidgets.Add(currentWidgetStackTop);
                    // Every view added earlier on the walk is deeper, so each gains one level
                    // before the new, more outer view is added at level 1.
                    UpdateNestingLevels(widgetNestingLevelDictionary);
                    widgetNestingLevelDictionary.Add(currentWidgetStackTop, 1);
                }
            }
        }

        private static void UpdateNestingLevels(Dictionary<IDocumentObject, int> widgetNestingLevelDictionary) {
            // Reverse buffers the entries first, so values can be reassigned while looping over
            // that buffered sequence.
            foreach (var widgetNestingLevel in widgetNestingLevelDictionary.Reverse()) {
                widgetNestingLevelDictionary[widgetNestingLevel.Key] = widgetNestingLevel.Value + 1;
            }
        }

        private static bool ExceedsThreshold(int viewCount) {
            return viewCount > NESTED_VIEW_THRESHOLD;
        }

        private static bool IsSupportedView(IDocumentObject widget) {
            // Only list views and data views count; other entity widgets neither start a chain nor
            // add to its depth.
            return widget is ListView || widget is Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.DataView;
        }

        private static IEnumerable<EntityWidget> GetViewsInDocument(IDocument document) {
            return document.GetAllStorageObjects<EntityWidget>().Where(IsSupportedView);
        }

        private BestPracticeBotRecommendation CreateRecommendationFor(EntityWidget container, List<IDocumentObject> usages) {
            var widgetName = container.Name;
            // Any view that is not a ListView is worded as a data view in the texts.
            var isList = container is ListView;

            return BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(ShortDescription(widgetName, isList))
                .WithL2Identified(L2Identified(widgetName, isList))
                .WithL2PotentialImpact(L2PotentialImpact(isList))
                .WithL2HowToFix(L2HowToFix)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForDocumentObject(container, RecommendationAnalyticsDocumentType.Page))
                .WithUsageLocations(usages)
                .WithAlternativeOtherUsagesMenuLabel("Other causes")
                .Build();
        }

        /// <summary>
        /// Identity of the rule: Performance category, code MXP011, title, documentation link and
        /// the Page code group.
        /// </summary>
        protected override BestPractice BestPractice { get; } = new BestPractice(
            BestPracticeCategory.Performance,
            "MXP011",
            "Deeply Nested List/Data View",
            BestPracticeBotDocCategoryToUrl.Mxp011,
            BestPracticeBotCodeGroup.Page);
    }
}
