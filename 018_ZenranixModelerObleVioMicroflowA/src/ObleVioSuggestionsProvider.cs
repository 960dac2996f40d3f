/*
 * Builds the assist context menu for a point in a microflow, and finds which nearby suggestion
 * points have recommendations. The constructor creates an assist service for the microflow and
 * suggestion point finder, and passes its status changes on through this provider's own event.
 * CreateSuggestionsContextMenu turns the service's recommendations into grouped menu item models.
 * It adds any uncovered decision cases and a fixed "Add other element" submenu, then turns the
 * models into tool strip items under a bold heading. Opening and closing the menu are reported to
 * the analytics manager. Dispose unsubscribes from the service and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Menus;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class ObleVioSuggestionsProvider : ISuggestionsProvider, IDisposable
    {
        /// <summary>
        /// Half-width of the hover square: Inflate grows each side by this amount, so the square
        /// around the cursor is 400 by 400.
        /// </summary>
        private const int AREA_HOVER_REGION_SIZE = 200;
        private readonly IAssistService assistService;
        private readonly IIconManager iconManager;
        private readonly IMicroflowRecommendationApplier microflowRecommendationApplier;
        private readonly IMicroflowBase microflow;
        private readonly IObleVioSuggestionPointFinder suggestionPointFinder;
        private readonly IAssistAnalyticsEventManager assistApplicationEventRegistry;
        private readonly ISuggestionPointViewFactory suggestionPointViewFactory;
        public event Action<AssistServiceStatus> AssistServiceStateUpdated;

        public ObleVioSuggestionsProvider(
            IIconManager iconManager,
            IMicroflowRecommendationApplier microflowRecommendationApplier,
            IMicroflowBase microflow,
            IObleVioSuggestionPointFinder suggestionPointFinder,
            IAssistServiceFactory assistServiceFactory,
            IAssistAnalyticsEventManager assistApplicationEventRegistry,
            ISuggestionPointViewFactory suggestionPointViewFactory)
        {
            // The service is built for this microflow and finder, and its status event is hooked
            // up at once; Dispose removes the handler again.
            assistService = assistServiceFactory.Create(microflow, suggestionPointFinder);
            assistService.AssistServiceStateUpdated += AssistServiceAssistServiceStateUpdated;
            this.iconManager = iconManager;
            this.microflowRecommendationApplier = microflowRecommendationApplier;
            this.microflow = microflow;
            this.suggestionPointFinder = suggestionPointFinder;
            this.assistApplicationEventRegistry = assistApplicationEventRegistry;
            this.suggestionPointViewFactory = suggestionPointViewFactory;
        }

        public void Initialize()
        {
            assistService.Initialize();
        }

        public SingleUseContextMenuStrip CreateSuggestionsContextMenu(ISuggestionPointView suggestionPointView)
        {
            var marsRecommendations = assistService.GetRecommendations(suggestionPointView.SuggestionPoint).ToList();
            // Only the first five groups, in the order GroupSuggestions returns them, reach the
            // menu.
            var assistRecommendationGroups = MicroflowRecommendationGroup.GroupSuggestions(marsRecommendations).Take(5).ToList();

            // if mars itself doesnt have suggestions, then we dont need to show
            if (!assistRecommendationGroups.Any())
            {
                return null;
            }

            // This list is non-empty only when the point is a sequence flow leaving an exclusive
            // split that has uncovered cases.
            var flowRecommendations = GetFlowRecommendationBundles(suggestionPointView.SuggestionPoint);
            var flowRecommendationsGrouped = MicroflowRecommendationGroup.GroupSuggestions(flowRecommendations);

            var menuItems = GetMenuItems(assistRecommendationGroups, flowRecommendationsGrouped, suggestionPointView).ToList();

            if (menuItems.Count == 0)
            {
                return null;
            }

            var toolStripItems = menuItems.Select(m => m.CreateToolStripItem()).ToList();

            var contextMenuStrip = new SingleUseContextMenuStrip();

            var heading = new HeaderToolStripMenuItem()
            {
                Text = "I recommend that you:",
                ForeColor = Color.Black,
                Font = new Font(contextMenuStrip.Font, FontStyle.Bold),
                Image = Icons.ZenranixAssistPopover,
            };
            
            // The heading goes at index 0 and a separator at index 1, so the recommendation items
            // appended next always sit below them.
            contextMenuStrip.Items.Insert(0, heading);
            contextMenuStrip.Items.Insert(1, new ToolStripSeparator());
            contextMenuStrip.Items.AddRange(toolStripItems.ToArray());

            contextMenuStrip.PerformLayout();

            // The handler captures the same group lists used to build the menu, so analytics
            // records exactly what was shown.
            contextMenuStrip.Opened += (s, e) =>
            {
                assistApplicationEventRegistry.RegisterAssistMenuOpened(
                    suggestionPointView.SuggestionPoint,
                    assistRecommendationGroups,
                    flowRecommendationsGrouped);
            };
            contextMenuStrip.Closed += (s, e) =>
            {
                assistApplicationEventRegistry.RegisterAssistMenuClosed();
            };
            return contextMenuStrip;
        }

        public IReadOnlyList<ISuggestionPointView> GetSuggestionPoints(Location location)
        {
            // A zero-size rectangle at the cursor grows by 200 on every side. For a location of
            // (500, 300) this gives X from 300 up to but not including 700, and Y from 100 up to
            // but not including 500.
            var hoverRegion = new Rectangle(location, new Size(0, 0));
            hoverRegion.Inflate(new Size(
                AREA_HOVER_REGION_SIZE,
                AREA_HOVER_REGION_SIZE));

            var possibleSuggestionPointViews = suggestionPointFinder.GetSuggestionPoints();

            // The location test runs before HasSuggestions, so recommendations are looked up only
            // for nearby points. With AsParallel those lookups on the assist service can run at
            // the same time, and because AsOrdered is not used, the result order is not
            // guaranteed.
            return suggestionPointViewFactory
                .Create(possibleSuggestionPointViews, microflow)
                .AsParallel()
                .Where(spv => hoverRegion.Contains(spv.Location))
                .Where(spv => HasSuggestions(spv.SuggestionPoint))
                .ToList();
        }

        /// <summary>
        /// A point counts if the service returns any recommendation at all, before grouping or the
        /// five-group cut in the context menu.
        /// </summary>
        private bool HasSuggestions(ISuggestionPoint suggestionPoint)
        {
            return assistService.GetRecommendations(suggestionPoint).Any();
        }

        /// <summary>
        /// The null-conditional call makes a status change with no subscribers a no-op.
        /// </summary>
        private void AssistServiceAssistServiceStateUpdated(AssistServiceStatus state)
        {
            AssistServiceStateUpdated?.Invoke(state);
        }

        /// <summary>
        /// Only object recommendations get an icon, looked up at small size; every other
        /// recommendation type gets null, so its menu item has no icon.
        /// </summary>
        private Image GetIcon(MicroflowRecommendation recommendation)
        {
            switch (recommendation)
            {
                case MicroflowObjectRecommendation activityRecommendation:
                    return iconManager.GetLegacyIcon(activityRecommendation.MicroflowObjectType, Zenranix.Modeler.Theming.IconSize.Small);
            }

            return null;
        }

        private MenuItemModel CreateMenuItemModelForGroup(
            MicroflowRecommendationGroup group,
            ISuggestionPointView suggestionPointView)
        {
            // The first recommendation stands in for the whole group, for the icon and for any
            // generic fallback. First throws on an empty group.
            var representative = group.Recommendations.First();
            var icon = GetIcon(representative.Recommendation);
            
            var groupProperties = group.GroupProperties;

            // One recommendation in a group that does not demand a generic entry becomes a plain
            // clickable item instead of a submenu.
            if (group.Recommendations.Count == 1 && !groupProperties.AlwaysHasGenericRecommendation)
            {
                return new ActionMenuItemModel(
                    text: group.Description,
                    action: GetRecommendationApplyAction(representative, suggestionPointView)) { LegacyIcon = icon };
            }

            IList<RecommendationBundle> groupActions = new List<RecommendationBundle>(group.Recommendations);

            // Truncation applies only above MaximumSize. With 7 recommendations and a maximum of
            // 3, ToSingleGeneric replaces the whole group with one generic item built from the
            // first recommendation. Both ToTopN modes keep the first 3, and any other mode throws.
            if (group.Recommendations.Count > groupProperties.MaximumSize)
            {
                switch (groupProperties.TruncationMode)
                {
                    case RecommendationTruncationMode.ToSingleGeneric:
                        var foldedBundle = CreateFoldedBundle(representative);

                        return  new ActionMenuItemModel(
                                    text: foldedBundle.Recommendation.Description,
                                    action: GetRecommendationApplyAction(foldedBundle, suggestionPointView)) { LegacyIcon = icon };
                    case RecommendationTruncationMode.ToTopNWithGeneric:
                    case RecommendationTruncationMode.ToTopNUserAndSystemWithGeneric:
                        groupActions = group.Recommendations.Take(groupProperties.MaximumSize).ToList();
                        break;
                    default:
                        throw new InvalidOperationException($"Unhandled TruncationMode ${groupProperties.TruncationMode}");
                }
            }

            var subGroupMenuItems = new List<MenuItemModel>();

            // Sub-items have no icon; only the group's submenu entry carries one.
            foreach (var groupAction in groupActions)
            {
                subGroupMenuItems.Add(new ActionMenuItemModel(
                    text: groupAction.Recommendation.Description,
                    action: GetRecommendationApplyAction(groupAction, suggestionPointView)));
            }

            // The generic entry is added after the specific ones, behind a separator. This also
            // happens after truncation, so a ToTopN group shows its top N plus the generic one.
            if (groupProperties.AlwaysHasGenericRecommendation)
            {
                var foldedBundle = CreateFoldedBundle(representative);

                subGroupMenuItems.Add(new SeparatorMenuItemModel());
                subGroupMenuItems.Add(
                    new ActionMenuItemModel(
                        text: foldedBundle.Recommendation.Description,
                        action: GetRecommendationApplyAction(foldedBundle, suggestionPointView)));
            }

            return new SubMenuItemModel(
                text: group.Description,
                children: subGroupMenuItems) { LegacyIcon = icon };
        }

        /// <summary>
        /// MakeGeneric is called on the representative's recommendation, and the new bundle keeps
        /// the representative's source.
        /// </summary>
        private RecommendationBundle CreateFoldedBundle(RecommendationBundle groupRepresentative)
        {
            var foldedRecommendation = groupRepresentative.Recommendation.MakeGeneric();
            return new RecommendationBundle(
                groupRepresentative.Source, foldedRecommendation, false, true);
        }

        /// <summary>
        /// The five fixed element types come first, followed by any event elements that suit this
        /// point.
        /// </summary>
        private MenuItemModel CreateMenuItemForInsertOtherActivity(ISuggestionPointView suggestionPointView)
        {
            var menuItems = GetStaticMenuItems()
                .Concat(GetMenuItemsForSuggestionPoint(suggestionPointView.SuggestionPoint))
                .Select((rec) => new ActionMenuItemModel(
                    text: rec.subText,
                    action: GetRecommendationApplyAction(rec.recommendation, suggestionPointView)) { LegacyIcon = rec.icon });

            return new SubMenuItemModel(
                text: "Add other element",
                children: menuItems);
        }

        /// <summary>
        /// Each case the split does not yet cover becomes a recommendation to assign that case to
        /// this flow. These bundles have a null source. Any other point type gives an empty list.
        /// </summary>
        private static List<RecommendationBundle> GetFlowRecommendationBundles(
            ISuggestionPoint suggestionPoint)
        {
            switch (suggestionPoint)
            {
                case SequenceFlowSuggestionPoint flowSuggestion
                    when flowSuggestion.OriginObject is ExclusiveSplit split:
                    return split.FindCasesNotCovered()
                        .Select(x => new AssignSequenceFlowCaseRecommendation(flowSuggestion.SequenceFlow, x))
                        .Select(x => new RecommendationBundle(null, x, false, false))
                        .ToList();

                default:
                    return new List<RecommendationBundle>();
            }
        }

        /// <summary>
        /// Only ghost points yield items. Inside a loop they offer Continue and Break events, and
        /// outside a loop an End event. They also offer an Error event when the missing flow is an
        /// error handler. Any other point type yields nothing.
        /// </summary>
        private static IEnumerable<(RecommendationBundle recommendation, string subText, Image icon)> GetMenuItemsForSuggestionPoint(
            ISuggestionPoint suggestionPoint)
        {
            switch (suggestionPoint)
            {
                case GhostSuggestionPoint ghostSuggestionPoint:
                {
                    if (MicroflowUtil.IsInsideLoop(ghostSuggestionPoint.OriginObject))
                    {
                        yield return
                        (
                            CreateStaticRecommendationBundle<ContinueEventModel, ContinueEvent>(false),
                            "Continue event",
                            Icons.EventContinue
                        );

                        yield return
                        (
                            CreateStaticRecommendationBundle<BreakEventModel, BreakEvent>(false),
                            "Break event",
                            Icons.EventBreak
                        );
                    }
                    else
                    {
                        yield return
                        (
                            CreateStaticRecommendationBundle<EndEventModel, EndEvent>(false),
                            "End event",
                            Icons.EventEnd
                        );
                    }

                    if (ghostSuggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler)
                    {
                        yield return
                        (
                            CreateStaticRecommendationBundle<ErrorEventModel, ErrorEvent>(false),
                            "Error event",
                            Icons.EventError
                        );
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Always yields the same five entries in this order, whatever the suggestion point.
        /// </summary>
        private static IEnumerable<(RecommendationBundle recommendation, string subText, Image icon)> GetStaticMenuItems()
        {
            yield return
            (
                CreateStaticRecommendationBundle<PlaceholderActivityModel, ActionActivity>(),
                "Activity",
                Icons.Activity
            );

            yield return
            (
                CreateStaticRecommendationBundle<LoopedActivityModel, LoopedActivity>(),
                "Loop",
                Icons.LoopedActivity
            );

            yield return
            (
                CreateStaticRecommendationBundle<ExclusiveSplitModel, ExclusiveSplit>(),
                "Decision",
                Icons.Decision
            );

            // Merge passes false for needsUserInput, like the event entries; the other four use
            // the default of true.
            yield return
            (
                CreateStaticRecommendationBundle<ExclusiveMergeModel, ExclusiveMerge>(false),
                "Merge",
                Icons.DecisionMerge
            );

            yield return
            (
                CreateStaticRecommendationBundle<InheritanceSplitModel, InheritanceSplit>(),
                "Object type decision",
                Icons.DecisionObjectType
            );
        }

        /// <summary>
        /// Each static bundle wraps a freshly created model with a fixed value of 100.0 as its
        /// source. The recommendation is typed by the microflow object class.
        /// </summary>
        private static RecommendationBundle CreateStaticRecommendationBundle<TModel, TMicroflowObject>(
            bool needsUserInput = true)
            where TModel : IMxObject, new()
            where TMicroflowObject : MicroflowObject
        {
            return new RecommendationBundle(
                    source: new MarsSuggestionItem(new TModel(), 100.0),
                    recommendation: new StaticMicroflowRecommendation<TMicroflowObject>(needsUserInput));
        }

        /// <summary>
        /// The closure runs the applier only when the menu item is clicked, with the bundle and
        /// view captured when the menu was built.
        /// </summary>
        private Action GetRecommendationApplyAction(
            RecommendationBundle recommendation,
            ISuggestionPointView suggestionPointView)
        {
            return () =>
            {
                microflowRecommendationApplier.Apply(recommendation, suggestionPointView);
            };
        }

        /// <summary>
        /// Order of the result: recommendation groups, a separator, then the flow-case groups and a
        /// separator if there are any, and last the "Add other element" submenu.
        /// </summary>
        private IEnumerable<MenuItemModel> GetMenuItems(
            List<MicroflowRecommendationGroup> marsRecommendationGroups,
            List<MicroflowRecommendationGroup> flowRecommendationGroups,
            ISuggestionPointView suggestionPointView)
        {
            var primaryMenuItems = new List<MenuItemModel>();

            primaryMenuItems.AddRange(marsRecommendationGroups.Select((sg) => CreateMenuItemModelForGroup(sg, suggestionPointView)));

            // The separator is added only when there is at least one recommendation group, so the
            // menu never starts with a separator.
            if (primaryMenuItems.Count > 0)
            {
                primaryMenuItems.Add(new SeparatorMenuItemModel());
            }

            var secondaryMenuItems = flowRecommendationGroups
                .Select((sg) => CreateMenuItemModelForGroup(sg, suggestionPointView))
                .ToList();

            if (secondaryMenuItems.Any())
            {
                primaryMenuItems.AddRange(secondaryMenuItems);
                primaryMenuItems.Add(new SeparatorMenuItemModel());
            }

            // This submenu is added unconditionally, so the returned list is never empty.
            var insertOtherActivityItem = CreateMenuItemForInsertOtherActivity(suggestionPointView);
            primaryMenuItems.Add(insertOtherActivityItem);

            return primaryMenuItems;
        }

        public void Dispose()
        {
            // The handler is removed before the service is disposed, so no status change is passed
            // on from the disposed service.
            assistService.AssistServiceStateUpdated -= AssistServiceAssistServiceStateUpdated;
            assistService.Dispose();
        }
    }
}
