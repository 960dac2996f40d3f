/*
 * Builds the suggestion context menu for a point in a microflow diagram, and finds which
 * suggestion points near the cursor have any recommendations. The constructor creates an assist
 * service bound to the microflow and the suggestion point finder, and re-raises that service's
 * state changes through AssistServiceStateUpdated. CreateSuggestionsContextMenu groups the service
 * recommendations and any uncovered decision cases. It turns each group into a menu model: a
 * single action, a folded generic action, or a submenu. The models become tool strip items below a
 * bold header, and each item's action runs the recommendation applier against the chosen
 * suggestion point view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Menus;
using IIconManager = Zenranix.Modeler.Common.IIconManager;
using Icons = Zenranix.Modeler.Theming.Icons;

namespace Zenranix.Modeler.ObleVio.View
{
	public class ObleVioSuggestionsProvider : ISuggestionsProvider, IDisposable
	{
		/// <summary>
		/// Half-width of the hover square: Inflate grows a zero-size rectangle by 200 on every
		/// side, so the region is 400 by 400 centred on the location.
		/// </summary>
		private const int AREA_HOVER_REGION_SIZE = 200;

		private readonly IAssistService assistService;
		private readonly IIconManager iconManager;
		private readonly IMicroflowRecommendationApplier microflowRecommendationApplier;
		private readonly IMicroflowBase microflow;
		private readonly IObleVioSuggestionPointFinder suggestionPointFinder;
		private readonly IAssistApplicationEventRegistry assistApplicationEventRegistry;
		private readonly ISuggestionPointViewFactory suggestionPointViewFactory;

		public ObleVioSuggestionsProvider(
			IIconManager iconManager,
			IMicroflowRecommendationApplier microflowRecommendationApplier,
			IMicroflowBase microflow,
			IObleVioSuggestionPointFinder suggestionPointFinder,
			IAssistServiceFactory assistServiceFactory,
			IAssistApplicationEventRegistry assistApplicationEventRegistry,
			ISuggestionPointViewFactory suggestionPointViewFactory
		)
		{
			// The assignments inside the argument list store microflow and suggestionPointFinder
			// in their fields before Create is called, so both fields are set by the time the
			// service exists.
			this.assistService = assistServiceFactory.Create(
				this.microflow = microflow,
				this.suggestionPointFinder = suggestionPointFinder
			);
			// Removed again in Dispose before the service itself is disposed.
			this.assistService.AssistServiceStateUpdated += this.AssistServiceAssistServiceStateUpdated;

			this.iconManager = iconManager;
			this.microflowRecommendationApplier = microflowRecommendationApplier;

			this.assistApplicationEventRegistry = assistApplicationEventRegistry;

			this.suggestionPointViewFactory = suggestionPointViewFactory;
		}

		public event Action<AssistServiceStatus> AssistServiceStateUpdated;

		public void Initialize()
		{
			assistService.Initialize();
		}

		/// <summary>
		/// Returns null when the service yields no recommendation groups for the point, even if
		/// decision cases or the static "Add other element" entries could be offered.
		/// </summary>
		public SingleUseContextMenuStrip CreateSuggestionsContextMenu(
			ISuggestionPointView suggestionPointView)
		{
			var allPatternRecommendations = assistService
				.GetRecommendations(suggestionPointView.SuggestionPoint).ToList();

			// Only the first five groups, in the order GroupSuggestions returns them, are shown,
			// and this same truncated list is later reported when the menu opens.
			var assistRecommendationGroups = MicroflowRecommendationGroup.GroupSuggestions(allPatternRecommendations)
				.Take(5).ToList();

			if (!assistRecommendationGroups.Any())
			{
				return null;
			}

			var flowRecommendations = GetFlowRecommendationBundles(suggestionPointView.SuggestionPoint);
			var flowRecommendationsGrouped = MicroflowRecommendationGroup.GroupSuggestions(flowRecommendations);

			var menuItems = GetMenuItems(assistRecommendationGroups, flowRecommendationsGrouped, suggestionPointView)
				.ToList();
			if (menuItems.Count == 0)
			{
				return null;
			}

			var uiMenuItems = menuItems
				.Select(MenuUtil.CreateToolStripItem)
				.ToList();

			var contextMenu = new SingleUseContextMenuStrip();

			var suggestionHeader = new HeaderToolStripMenuItem
			{
				Text = "I recommend that you:",
				ForeColor = Color.Black,
				Font = new Font(contextMenu.Font, FontStyle.Bold),
				Image = Icons.ZenranixAssistPopover
			};
			// Header and separator go in at indices 0 and 1 so they stay above the items that
			// AddRange appends.
			contextMenu.Items.Insert(0, suggestionHeader);
			contextMenu.Items.Insert(1, new ToolStripSeparator());

			contextMenu.Items.AddRange(uiMenuItems.ToArray());
			contextMenu.PerformLayout();
			// The registry receives the same service groups and flow groups that were rendered, so
			// what it records matches what the menu shows.
			contextMenu.Opened += (s, e) => assistApplicationEventRegistry.RegisterAssistMenuOpened(
				suggestionPointView.SuggestionPoint,
				assistRecommendationGroups,
				flowRecommendationsGrouped
			);

			contextMenu.Closed += (s, e) => assistApplicationEventRegistry.RegisterAssistMenuClosed();

			return contextMenu;
		}

		public IReadOnlyList<ISuggestionPointView> GetSuggestionPoints(Location location)
		{
			// Example: a location of (500, 300) gives a region from (300, 100) to (700, 500).
			var hoverRegion = new Rectangle(location, new Size(0, 0));
			hoverRegion.Inflate(new Size(AREA_HOVER_REGION_SIZE, AREA_HOVER_REGION_SIZE));

			var suggestionPoints = suggestionPointFinder.GetSuggestionPoints();
			// AsParallel runs the HasSuggestions queries concurrently, so GetRecommendations may
			// be called from several threads at once; without AsOrdered the result order is not
			// guaranteed.
			return suggestionPointViewFactory.Create(suggestionPoints, microflow)
				.AsParallel()
				.Where(spv => hoverRegion.Contains(spv.Location))
				.Where(spv => HasSuggestions(spv.SuggestionPoint))
				.ToList();
		}

		/// <summary>
		/// Uses the same service query as the menu, so a point is listed only if at least one
		/// recommendation comes back.
		/// </summary>
		private bool HasSuggestions(ISuggestionPoint suggestionPoint)
		{
			return assistService.GetRecommendations(suggestionPoint).Any();
		}

		private void AssistServiceAssistServiceStateUpdated(AssistServiceStatus state)
		{
			AssistServiceStateUpdated?.Invoke(state);
		}

		/// <summary>
		/// Only object recommendations carry a microflow object type to look up; every other kind
		/// gets a null icon.
		/// </summary>
		private Image GetIcon(MicroflowRecommendation recommendation)
		{
			if (recommendation is MicroflowObjectRecommendation objectRecommendation)
			{
				return iconManager.GetIcon(objectRecommendation.MicroflowObjectType, IconSize.Size16x16);
			}

			return null;
		}

		/// <summary>
		/// Example: a group of 1 with AlwaysHasGenericRecommendation false becomes one action named
		/// after the group. A group of 8 with MaximumSize 5 becomes either one generic action
		/// (FoldRecommendation) or a submenu of the first 5 (TopRecommendedOnly). Any other
		/// TruncationMode throws.
		/// </summary>
		private MenuItemModel CreateMenuItemModelForGroup(
			MicroflowRecommendationGroup group,
			ISuggestionPointView suggestionPointView)
		{
			// First() needs a non-empty group; this bundle supplies the icon and is the basis for
			// any folded generic recommendation.
			var representativeBundle = group.Recommendations.First();
			var representativeIcon = GetIcon(representativeBundle.Recommendation);

			var settings = group.GroupProperties;

			if (group.Recommendations.Count == 1 && !settings.AlwaysHasGenericRecommendation)
			{
				// we dont want to group 1 item in a folder, unless we are told so explicitly
				return new ActionMenuItemModel(
					group.Description,
					GetRecommendationApplyAction(representativeBundle, suggestionPointView),
					null,
					representativeIcon
				);
			}

			// The full group is used unless the size check below replaces it with a truncated
			// copy.
			var collectionToUse = new List<RecommendationBundle>(group.Recommendations);
			if (group.Recommendations.Count > settings.MaximumSize)
			{
				switch (settings.TruncationMode)
				{
					case RecommendationTruncationMode.FoldRecommendation:
						var foldedBundle = CreateFoldedBundle(representativeBundle);
						return new ActionMenuItemModel(
							foldedBundle.Recommendation.Description,
							GetRecommendationApplyAction(foldedBundle, suggestionPointView),
							null,
							representativeIcon
						);
					case RecommendationTruncationMode.TopRecommendedOnly:
						collectionToUse = group.Recommendations.Take(settings.MaximumSize).ToList();
						break;
					default:
						throw new InvalidOperationException(
							$"Unhandled TruncationMode ${group.GroupProperties.TruncationMode}");
				}
			}

			var subItems = new List<MenuItemModel>();
			foreach (var bundle in collectionToUse)
			{
				subItems.Add(
					new ActionMenuItemModel(
						bundle.Recommendation.Description,
						GetRecommendationApplyAction(bundle, suggestionPointView)
					));
			}

			// When set, a separator and a generic action built from the first bundle follow the
			// specific entries; this also applies to a single-item group, which skips the early
			// return.
			if (settings.AlwaysHasGenericRecommendation)
			{
				var foldedBundle = CreateFoldedBundle(representativeBundle);
				subItems.Add(new SeparatorMenuItemModel(""));
				subItems.Add(new ActionMenuItemModel(
					foldedBundle.Recommendation.Description,
					GetRecommendationApplyAction(foldedBundle, suggestionPointView)
				));
			}

			return new SubMenuItemModel(
				group.Description,
				subItems,
				null,
				representativeIcon
			);
		}

		/// <summary>
		/// Keeps the representative's Source and replaces its recommendation with the result of
		/// MakeGeneric.
		/// </summary>
		private RecommendationBundle CreateFoldedBundle(RecommendationBundle groupRepresentative)
		{
			var foldedRecommendation = groupRepresentative.Recommendation.MakeGeneric();
			return new RecommendationBundle(groupRepresentative.Source, foldedRecommendation, false, true);
		}

		/// <summary>
		/// Puts the five static element kinds first, then the event kinds that depend on the
		/// suggestion point.
		/// </summary>
		private MenuItemModel CreateMenuItemForInsertOtherActivity(ISuggestionPointView suggestionPointView)
		{
			var otherActivityItems = GetStaticMenuItems()
				.Concat(GetMenuItemsForSuggestionPoint(suggestionPointView.SuggestionPoint))
				.Select(rec =>
					new ActionMenuItemModel(
						rec.title,
						GetRecommendationApplyAction(rec.recommendation, suggestionPointView),
						null,
						rec.icon
					));

			return new SubMenuItemModel("Add other element", otherActivityItems);
		}

		/// <summary>
		/// Only a sequence flow leaving an exclusive split yields bundles, one per case
		/// FindCasesNotCovered reports and with a null source; every other point gets an empty
		/// list, so the menu has no flow section.
		/// </summary>
		private static List<RecommendationBundle> GetFlowRecommendationBundles(ISuggestionPoint suggestionPoint)
		{
			if (suggestionPoint is SequenceFlowSuggestionPoint sequenceFlowSuggestionPoint)
			{
				if (sequenceFlowSuggestionPoint.OriginObject is ExclusiveSplit exclusiveSplit)
				{
					return exclusiveSplit.FindCasesNotCovered()
						.Select(x => new AssignSequenceFlowCaseRecommendation(sequenceFlowSuggestionPoint.SequenceFlow, x))
						.Select(x => new RecommendationBundle(null, x, false, false))
						.ToList();
				}
			}

			return new List<RecommendationBundle>();
		}

		/// <summary>
		/// Only ghost points yield entries: continue and break events inside a loop, an end event
		/// otherwise, plus an error event when the missing flow is an error handler.
		/// </summary>
		private static IEnumerable<(RecommendationBundle recommendation, string title, Image icon)> GetMenuItemsForSuggestionPoint(
			ISuggestionPoint suggestionPoint)
		{
			if (suggestionPoint is GhostSuggestionPoint ghostSuggestionPoint)
			{
				if (ghostSuggestionPoint.OriginObject.IsInsideLoop())
				{
					yield return (CreateStaticRecommendationBundle<ContinueEventModel, ContinueEvent>(false),
						"Continue event", Icons.EventContinue);
					yield return (CreateStaticRecommendationBundle<BreakEventModel, BreakEvent>(false),
						"Break event", Icons.EventBreak);
				}
				else
				{
					yield return (CreateStaticRecommendationBundle<EndEventModel, EndEvent>(false), "End event",
						Icons.EventEnd);
				}

				if (ghostSuggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler)
				{
					yield return (CreateStaticRecommendationBundle<ErrorEventModel, ErrorEvent>(false), "Error event",
						Icons.EventError);
				}
			}
		}

		/// <summary>
		/// The flag passed to CreateStaticRecommendationBundle becomes needsUserInput; Merge is the
		/// only element here that passes false.
		/// </summary>
		private static IEnumerable<(RecommendationBundle recommendation, string title, Image icon)> GetStaticMenuItems()
		{
			yield return (CreateStaticRecommendationBundle<PlaceholderActivityModel, ActionActivity>(true), "Activity",
				Icons.Activity);
			yield return (CreateStaticRecommendationBundle<LoopedActivityModel, LoopedActivity>(true), "Loop",
				Icons.LoopedActivity);
			yield return (CreateStaticRecommendationBundle<ExclusiveSplitModel, ExclusiveSplit>(true), "Decision",
				Icons.Decision);
			yield return (CreateStaticRecommendationBundle<ExclusiveMergeModel, ExclusiveMerge>(false), "Merge",
				Icons.DecisionMerge);
			yield return (CreateStaticRecommendationBundle<InheritanceSplitModel, InheritanceSplit>(true),
				"Object type decision", Icons.DecisionObjectType);
		}

		/// <summary>
		/// Wraps a new default TModel in a MarsSuggestionItem with the fixed value 100, and pairs
		/// it with a static recommendation for TMicroflowObject.
		/// </summary>
		private static RecommendationBundle CreateStaticRecommendationBundle<TModel, TMicroflowObject>(
			bool needsUserInput = true)
			where TModel : IMxObject, new()
			where TMicroflowObject : MicroflowObject
		{
			return new RecommendationBundle(
				new MarsSuggestionItem(new TModel(), 100),
				new StaticMicroflowRecommendation<TMicroflowObject>(needsUserInput),
				true
			);
		}

		/// <summary>
		/// The closure captures the bundle and view, so nothing is applied until the menu item's
		/// action runs.
		/// </summary>
		private Action GetRecommendationApplyAction(RecommendationBundle recommendation,
			ISuggestionPointView suggestionPointView)
			=> () => microflowRecommendationApplier.Apply(recommendation, suggestionPointView);

		/// <summary>
		/// Order is service groups and then a separator when any exist, then flow groups and a
		/// separator when any exist, and the "Add other element" submenu is always last.
		/// </summary>
		private IEnumerable<MenuItemModel> GetMenuItems(
			List<MicroflowRecommendationGroup> marsRecommendationGroups,
			List<MicroflowRecommendationGroup> flowRecommendationGroups,
			ISuggestionPointView suggestionPointView)
		{
			var menuItems = new List<MenuItemModel>();

			menuItems.AddRange(marsRecommendationGroups.Select(sg => CreateMenuItemModelForGroup(sg, suggestionPointView)));
			if (menuItems.Count > 0)
			{
				menuItems.Add(new SeparatorMenuItemModel(""));
			}

			var flowMenuItems = flowRecommendationGroups
				.Select(sg => CreateMenuItemModelForGroup(sg, suggestionPointView))
				.ToList();

			if (flowMenuItems.Any())
			{
				menuItems.AddRange(flowMenuItems);
				menuItems.Add(new SeparatorMenuItemModel(""));
			}

			var otherActivity = CreateMenuItemForInsertOtherActivity(suggestionPointView);
			menuItems.Add(otherActivity);

			return menuItems;
		}

		public void Dispose()
		{
			assistService.AssistServiceStateUpdated -= AssistServiceAssistServiceStateUpdated;
			assistService.Dispose();
		}
	}
}
