/*
 * Turns assist menu activity into analytics events and hands them to the analytics event manager.
 * When the menu opens, each recommendation group is reduced to one AssistMenuSuggestion built from
 * its first bundle, and the event is tagged with a location type derived from the suggestion
 * point. A selection reports that bundle's suggestion together with its fold, static and input
 * flags and the id of any created object. Closing the menu sends an event with no payload.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    [Service]
    public class AssistAnalyticsEventManager : IAssistAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IMicroflowAnalyticsEventManager microflowAnalyticsEventManager;

        public AssistAnalyticsEventManager(
            IAnalyticsEventManager analyticsEventManager,
            IMicroflowAnalyticsEventManager microflowAnalyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.microflowAnalyticsEventManager = microflowAnalyticsEventManager;
        }

        public void RegisterAssistMenuOpened(ISuggestionPoint suggestionPoint, IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups)
        {
            // Assist groups come before flow groups, so their suggestions take the lower indexes
            // in the event. A group is dropped when it has no bundles or when its first
            // recommendation is of a type that CreateAssistMenuSuggestion does not map.
            var assistMenuSuggestions = assistRecommendationGroups.Concat(flowSuggestionGroups)
                .Select(CreateAssistMenuSuggestion)
                .WhereNotNull()
                .ToList();

            var ev = new AssistMenuOpenedAnalyticsEvent(assistMenuSuggestions, GetSuggestionPointLocationType(suggestionPoint));

            analyticsEventManager.SendEvent(() => ev);
        }

        public void RegisterAssistMenuClosed()
        {
            analyticsEventManager.SendEvent(() => new AssistMenuClosedAnalyticsEvent());
        }

        public void RegisterAssistSuggestionSelected(RecommendationBundle recommendationBundle, MicroflowRecommendationApplyResult applyResult)
        {
            // This is null when the recommendation type is not mapped, and it is passed on as is.
            var assistMenuSuggestion = CreateAssistMenuSuggestion(recommendationBundle);

            // Only an ObjectCreatedRecommendationApplyResult yields an id, and any other result
            // gives null. applyResult is dereferenced for NeedsUserInput, so it must be non-null.
            string objectId = (applyResult as ObjectCreatedRecommendationApplyResult)?.CreatedMicroflowObject.ID.ToString();

            var ev = new AssistSuggestionSelectedAnalyticsEvent(assistMenuSuggestion, recommendationBundle.IsFolded,
                recommendationBundle.IsStatic, applyResult.NeedsUserInput, objectId);

            analyticsEventManager.SendEvent(() => ev);
        }

        private static AssistMenuSuggestion CreateAssistMenuSuggestion(MicroflowRecommendationGroup recommendationGroup)
        {
            var recommendationBundle = recommendationGroup.Recommendations.FirstOrDefault();

            return recommendationBundle == null ? null : CreateAssistMenuSuggestion(recommendationBundle);
        }

        /// <summary>
        /// A sequence flow recommendation reports the fixed type AssignFlowCase with probability
        /// 100. An object recommendation reports its source object's activity type and the source
        /// probability. Anything else gives null.
        /// </summary>
        private static AssistMenuSuggestion CreateAssistMenuSuggestion(RecommendationBundle recommendationBundle)
        {
            switch (recommendationBundle.Recommendation)
            {
                case MicroflowSequenceFlowRecommendation _:
                    return new AssistMenuSuggestion("AssignFlowCase", 100);
                case MicroflowObjectRecommendation _:
                    return new AssistMenuSuggestion(recommendationBundle.Source.MxObject.ActivityType.ToString(),
                        recommendationBundle.Source.Probability);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Ghost points are split by whether the missing flow is an error handler. Every type not
        /// matched here, sequence flow points included, is reported as OnRegularFlow.
        /// </summary>
        private static SuggestionLocationType GetSuggestionPointLocationType(ISuggestionPoint suggestionPoint)
        {
            switch (suggestionPoint)
            {
                case GhostSuggestionPoint ghostSuggestionPoint:
                    return ghostSuggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler
                        ? SuggestionLocationType.OnErrorHandlerGhostFlow
                        : SuggestionLocationType.OnRegularGhostFlow;
                case LoopSuggestionPoint _:
                    return SuggestionLocationType.InEmptyLoop;
                default:
                    return SuggestionLocationType.OnRegularFlow;
            }
        }
    }
}
