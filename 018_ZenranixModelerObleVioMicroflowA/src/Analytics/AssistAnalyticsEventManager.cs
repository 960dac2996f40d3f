/*
 * Turns microflow assist menu interactions into analytics events. Opening the menu sends one event
 * with a suggestion per recommendation group and the kind of spot where the menu was opened.
 * Selecting a suggestion sends an event describing the chosen bundle and the result of applying
 * it, and closing sends an empty event. Created objects are passed on to the general microflow
 * analytics manager.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics.ApplicationEvents;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    public interface IAssistAnalyticsEventManager
    {
        void RegisterAssistSuggestionSelected(RecommendationBundle recommendationbundle, MicroflowRecommendationApplyResult applyResult);
        void RegisterAssistMenuOpened(ISuggestionPoint suggestionPoint, IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups);
        void RegisterAssistMenuClosed();
        void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
    }

    [Service]
    public class AssistAnalyticsEventManager : IAssistAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IMicroflowAnalyticsEventManager microflowAnalyticsEventManager;

        public AssistAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IMicroflowAnalyticsEventManager microflowAnalyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.microflowAnalyticsEventManager = microflowAnalyticsEventManager;
        }

        public void RegisterAssistMenuOpened(ISuggestionPoint suggestionPoint, IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups)
        {
            // Assist groups come first, then flow groups. A group yields null and is dropped when
            // it has no RecommendationBundle first or its bundle is neither kind handled below, so
            // the list can be shorter than the number of groups.
            var assistMenuSuggestions = assistRecommendationGroups
                .Concat(flowSuggestionGroups)
                .Select(CreateAssistMenuSuggestion)
                .WhereNotNull()
                .ToList();

            // The event is built now. The lambda only hands back this instance, so its contents
            // reflect the groups as they were at this call.
            var analyticsEvent = new AssistMenuOpenedApplicationEvent(assistMenuSuggestions, GetSuggestionPointLocationType(suggestionPoint));
            analyticsEventManager.SendEvent(() => analyticsEvent);
        }

        public void RegisterAssistMenuClosed()
        {
            analyticsEventManager.SendEvent(() => new AssistMenuClosedApplicationEvent());
        }

        public void RegisterAssistSuggestionSelected(RecommendationBundle recommendationBundle, MicroflowRecommendationApplyResult applyResult)
        {
            var assistMenuSuggestion = CreateAssistMenuSuggestion(recommendationBundle);
            // The id is null unless applying the bundle created an object, that is, unless the
            // result is an ObjectCreatedRecommendationApplyResult.
            string createdId = (applyResult as ObjectCreatedRecommendationApplyResult)?.CreatedMicroflowObject.ID.ToString();

            var analyticsEvent = new AssistSuggestionSelectedApplicationEvent(assistMenuSuggestion, recommendationBundle.IsFolded, recommendationBundle.IsStatic, applyResult.NeedsUserInput, createdId);
            analyticsEventManager.SendEvent(() => analyticsEvent);
        }

        public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject)
        {
            // Passed through unchanged, so object creation is reported under microflow analytics
            // rather than as an assist event.
            microflowAnalyticsEventManager.RegisterMicroflowObjectCreated(microflowObject);
        }

        private static AssistMenuSuggestion CreateAssistMenuSuggestion(MicroflowRecommendationGroup recommendationGroup)
        {
            // Only the group's first recommendation counts. An empty group, or one whose first
            // entry is not a RecommendationBundle, gives null.
            return recommendationGroup.Recommendations.FirstOrDefault() is RecommendationBundle topRecommendation ? CreateAssistMenuSuggestion(topRecommendation) : null;
        }

        private static AssistMenuSuggestion CreateAssistMenuSuggestion(RecommendationBundle recommendationBundle)
        {
            var action = recommendationBundle.Recommendation;
            switch (action)
            {
                case MicroflowSequenceFlowRecommendation _:
                    // Sequence-flow recommendations always report the fixed name and a fixed score
                    // of 100, not a value from the bundle's source.
                    return new AssistMenuSuggestion("AssignFlowCase", 100);
                case MicroflowObjectRecommendation _:
                    // Object recommendations report the source's activity type name and its
                    // probability.
                    return new AssistMenuSuggestion(recommendationBundle.Source.MxObject.ActivityType.ToString(), recommendationBundle.Source.Probability);
            }

            // Any other recommendation kind gives null.
            return null;
        }

        private static SuggestionLocationType GetSuggestionPointLocationType(ISuggestionPoint suggestionPoint)
        {
            switch (suggestionPoint)
            {
                case GhostSuggestionPoint ghostSuggestionPoint:
                    // Ghost points split by whether the missing flow is an error handler. Any
                    // point that is neither ghost nor loop, including null, falls to
                    // OnRegularFlow.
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
