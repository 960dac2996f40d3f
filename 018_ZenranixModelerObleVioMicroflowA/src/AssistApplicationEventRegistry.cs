/*
 * Turns assist menu activity into analytics application events and hands them to the application
 * event manager. Menu-open events summarise every offered group by its first recommendation,
 * together with where the menu was opened: on a regular or error-handler ghost flow, in an empty
 * loop, or on a regular flow. Selection events carry the chosen bundle's summary, its folded and
 * static flags, whether applying it still needs user input, and the ID of any object it created.
 * Each recommendation is reduced to an identifier and a probability, and kinds other than
 * sequence-flow and object recommendations are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.ApplicationEvents;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    public class AssistApplicationEventRegistry : IAssistApplicationEventRegistry
    {
        private readonly IApplicationEventManager applicationEventManager;

        public AssistApplicationEventRegistry(IApplicationEventManager applicationEventManager) => this.applicationEventManager = applicationEventManager;

        public void RegisterAssistMenuOpened(
            ISuggestionPoint suggestionPoint,
            IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups,
            IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups
        )
        {
            // Assist recommendations are listed before flow suggestions. Groups with no
            // recommendations, or with an unrecognised recommendation kind, give null and are
            // filtered out, so the list can be shorter than the input or empty.
            IReadOnlyList<AssistMenuSuggestion> suggestions = assistRecommendationGroups
                .Concat(flowSuggestionGroups)
                .Select(CreateAssistMenuSuggestion)
                .WhereNotNull()
                .ToList();

            var applicationEvent = new AssistMenuOpenedApplicationEvent(suggestions, GetSuggestionPointLocationType(suggestionPoint));
            applicationEventManager.Register(applicationEvent);
        }

        public void RegisterAssistMenuClosed() => applicationEventManager.Register(new AssistMenuClosedApplicationEvent());

        public void RegisterAssistSuggestionSelected(RecommendationBundle recommendationBundle, MicroflowRecommendationApplyResult applyResult)
        {
            AssistMenuSuggestion selectedSuggestion = CreateAssistMenuSuggestion(recommendationBundle);
            // Only results that created an object carry an ID; for any other result type the cast
            // gives null and the event is raised without one.
            var createdObjectId = (applyResult as ObjectCreatedRecommendationApplyResult)?.CreatedMicroflowObject.ID.ToString();
            var applicationEvent = new AssistSuggestionSelectedApplicationEvent(
                selectedSuggestion,
                recommendationBundle.IsFolded,
                recommendationBundle.IsStatic,
                isDetail: applyResult.NeedsUserInput,
                createdObjectId: createdObjectId
            );

            applicationEventManager.Register(applicationEvent);
        }

        public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject) => applicationEventManager.RegisterMicroflowObjectCreated(microflowObject);

        private static AssistMenuSuggestion CreateAssistMenuSuggestion(MicroflowRecommendationGroup recommendationGroup)
        {
            // The group is represented by its first bundle only; an empty group yields null, which
            // the caller filters out.
            RecommendationBundle firstRecommendation = recommendationGroup.Recommendations.FirstOrDefault();
            return firstRecommendation == null ? null : CreateAssistMenuSuggestion(firstRecommendation);
        }

        private static AssistMenuSuggestion CreateAssistMenuSuggestion(RecommendationBundle recommendationBundle)
        {
            switch (recommendationBundle.Recommendation)
            {
                // Flow suggestions get a fixed identifier and a probability of 100 instead of
                // reading anything from a source object.
                case MicroflowSequenceFlowRecommendation _:
                    const string flowSuggestionIdentifier = "AssignFlowCase";
                    const double flowSuggestionProbability = 100;
                    return new AssistMenuSuggestion(flowSuggestionIdentifier, flowSuggestionProbability);
                case MicroflowObjectRecommendation _:
                    // Object recommendations are identified by their source object's activity type
                    // name and carry the source's own probability.
                    var suggestionIdentifier = recommendationBundle.Source.MxObject.ActivityType.ToString();
                    var suggestionProbability = recommendationBundle.Source.Probability;
                    return new AssistMenuSuggestion(suggestionIdentifier, suggestionProbability);
                default:
                    return null;
            }
        }

        private static SuggestionLocationType GetSuggestionPointLocationType(ISuggestionPoint suggestionPoint)
        {
            switch (suggestionPoint)
            {
                case GhostSuggestionPoint ghostSuggestionPoint:
                    return (ghostSuggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler
                        ? SuggestionLocationType.OnErrorHandlerGhostFlow
                        : SuggestionLocationType.OnRegularGhostFlow);
                case LoopSuggestionPoint _:
                    return SuggestionLocationType.InEmptyLoop;
                default:
                    return SuggestionLocationType.OnRegularFlow;
            }
        }
    }
}
