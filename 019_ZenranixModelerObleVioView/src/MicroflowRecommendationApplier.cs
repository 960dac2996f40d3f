/*
 * Applies a chosen recommendation at a suggestion point and then carries out the editor
 * follow-ups. Apply runs the recommendation and passes the result to HandleSideEffects. Only after
 * that does it open a configuration dialog, and only if the result asks for user input. The side
 * effects always record the selection event. When an object was created, they also start an insert
 * animation, select the new object and record its creation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.Parser.SuggestionProvider;

namespace Zenranix.Modeler.ObleVio.View
{
    public class MicroflowRecommendationApplier : IMicroflowRecommendationApplier
    {
        private readonly IAnimationRendererManager animationManager;
        private readonly ISelectionHandler selectionHandler;
        private readonly IAssistApplicationEventRegistry assistApplicationEventRegistry;

        public MicroflowRecommendationApplier(
            IAnimationRendererManager animationManager,
            ISelectionHandler selectionHandler,
            IAssistApplicationEventRegistry assistApplicationEventRegistry)
        {
            this.animationManager = animationManager;
            this.selectionHandler = selectionHandler;
            this.assistApplicationEventRegistry = assistApplicationEventRegistry;
        }

        public void Apply(RecommendationBundle recommendation, ISuggestionPointView suggestionPointView)
        {
            MicroflowRecommendationApplyResult applyResult =
                recommendation.Recommendation.Apply(suggestionPointView);
            // Side effects run before the modal dialog, so the event registry, the selection and
            // the insert animation are already updated when the dialog opens.
            HandleSideEffects(recommendation, applyResult);

            if (applyResult.NeedsUserInput)
            {
                applyResult.ConfigurableObject.ShowConfigurationDialog(); //Makes the modal dialog show up
            }
        }

        private void HandleSideEffects(RecommendationBundle recommendation,
            MicroflowRecommendationApplyResult applyResult)
        {
            // This is recorded for every result type, before the check for a created object.
            assistApplicationEventRegistry.RegisterAssistSuggestionSelected(recommendation, applyResult);

            // Other result types get no animation and no selection change.
            if (applyResult is ObjectCreatedRecommendationApplyResult objectCreatedResult)
            {
                // The renderer is registered as a factory, so the animation manager supplies the
                // animator when it builds the insert animation.
                animationManager.RegisterRenderer(animator =>
                    new MicroflowObjectInsertAnimation(animator, objectCreatedResult.CreatedMicroflowObject));
                selectionHandler.Selection.Set(objectCreatedResult.CreatedMicroflowObject);
                assistApplicationEventRegistry
                    .RegisterMicroflowObjectCreated(objectCreatedResult.CreatedMicroflowObject);
            }
        }
    }
}
