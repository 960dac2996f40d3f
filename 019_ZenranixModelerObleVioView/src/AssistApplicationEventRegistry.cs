/*
 * Turns assist menu activity into analytics application events and hands them to the injected
 * application event manager. Opening the menu reports one suggestion per recommendation group,
 * built from that group's first recommendation bundle. Selecting a suggestion reports that bundle
 * along with details of the apply result. Both paths use the same bundle-to-suggestion mapping.
 * Creation of a microflow object is passed straight through to the event manager.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.ApplicationEvents;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.View.Analytics;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
	[Service]
	public class AssistApplicationEventRegistry : IAssistApplicationEventRegistry
	{
		private readonly IApplicationEventManager applicationEventManager;

		public AssistApplicationEventRegistry(IApplicationEventManager applicationEventManager) => 
			this.applicationEventManager = applicationEventManager;

		public void RegisterAssistMenuOpened(
			ISuggestionPoint suggestionPoint,
			IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, 
			IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups)
		{
			// Groups from both sources are reported together, assist groups first. A group with no
			// recommendations, or whose first recommendation has an unsupported type, yields null
			// and is dropped.
			var allGroups = assistRecommendationGroups.Concat(flowSuggestionGroups);

			var assistMenuSuggestions = allGroups.Select(CreateAssistMenuSuggestion)
				.WhereNotNull();

			// ToList runs the lazy query once, so the event holds a fixed list of suggestions.
			var assistMenuOpenedApplicationEvent = new AssistMenuOpenedApplicationEvent(
				assistMenuSuggestions.ToList(),
				GetSuggestionPointLocationType(suggestionPoint));

			applicationEventManager.Register(assistMenuOpenedApplicationEvent);
		}

		public void RegisterAssistMenuClosed() =>
			this.applicationEventManager.Register(new AssistMenuClosedApplicationEvent());

		public void RegisterAssistSuggestionSelected(
			RecommendationBundle recommendationBundle,
			MicroflowRecommendationApplyResult applyResult)
		{
			var assistMenuSuggestion = CreateAssistMenuSuggestion(recommendationBundle);

			// Only an apply result that created an object carries an id. Every other kind of
			// result reports null here.
			string createdObjectId = applyResult is ObjectCreatedRecommendationApplyResult objectCreatedRecommendationApplyResult
				? objectCreatedRecommendationApplyResult.CreatedMicroflowObject.ID.ToString()
				: null;

			var e = new AssistSuggestionSelectedApplicationEvent(
				assistMenuSuggestion,
				recommendationBundle.IsFolded,
				recommendationBundle.IsStatic,
				applyResult.NeedsUserInput,
				createdObjectId);

			this.applicationEventManager.Register(e);
		}

		public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject) => 
			this.applicationEventManager.RegisterMicroflowObjectCreated(microflowObject);

		private static AssistMenuSuggestion? CreateAssistMenuSuggestion(MicroflowRecommendationGroup recommendationGroup)
		{
			var recommendationBundle = recommendationGroup.Recommendations.FirstOrDefault();

			return recommendationBundle == null ? null : CreateAssistMenuSuggestion(recommendationBundle);
		}

		private static AssistMenuSuggestion? CreateAssistMenuSuggestion(RecommendationBundle recommendationBundle)
		{
			switch (recommendationBundle.Recommendation)
			{
				case MicroflowSequenceFlowRecommendation _:
					// Sequence flow recommendations are reported under a fixed name with a fixed
					// probability of 100, not with a source probability.
					return new AssistMenuSuggestion("AssignFlowCase", 100d);
				case MicroflowObjectRecommendation _:
					// Object recommendations report the activity type of the source object
					// together with the probability the source gives it.
					return new AssistMenuSuggestion(
						recommendationBundle.Source.MxObject.ActivityType.ToString(),
						recommendationBundle.Source.Probability);
				// Any other recommendation type produces no suggestion, and callers receive null.
				default:
					return null;
			}
		}

		/// <summary>
		/// A missing suggestion point counts as a regular flow. A ghost point is split by whether
		/// its missing flow is an error handler, and a loop point maps to an empty loop.
		/// </summary>
		private static SuggestionLocationType GetSuggestionPointLocationType(ISuggestionPoint suggestionPoint) =>
			suggestionPoint switch
			{
				null => SuggestionLocationType.OnRegularFlow,
				GhostSuggestionPoint ghostSuggestionPoint => ghostSuggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler
					? SuggestionLocationType.OnErrorHandlerGhostFlow
					: SuggestionLocationType.OnRegularGhostFlow,
				LoopSuggestionPoint _ => SuggestionLocationType.InEmptyLoop,
				_ => SuggestionLocationType.OnRegularFlow,
			};
	}
}
