/*
 * Applies a chosen assist recommendation to a suggestion point and then handles what follows. The
 * recommendation's own Apply does the model change. HandleSideEffects records the selection with
 * the event registry, and for results that created an object it adds an insert animation, selects
 * the object and records its creation. A configuration dialog is shown last, only when the result
 * asks for user input.
 */
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class MicroflowRecommendationApplier : IMicroflowRecommendationApplier
    {
        private readonly IAnimationRendererManager animationManager;
        private readonly ISelectionHandler selectionHandler;
        private readonly IAssistApplicationEventRegistry assistApplicationEventRegistry;

        public MicroflowRecommendationApplier(IAnimationRendererManager animationManager, ISelectionHandler selectionHandler, IAssistApplicationEventRegistry assistApplicationEventRegistry)
        {
            this.animationManager = animationManager;
            this.selectionHandler = selectionHandler;
            this.assistApplicationEventRegistry = assistApplicationEventRegistry;
        }

        public void Apply(RecommendationBundle recommendation, ISuggestionPointView suggestionPointView)
        {
            var applyResult = recommendation.Recommendation.Apply(suggestionPointView);

            // Side effects run before any configuration dialog, so a new object is already
            // animated, selected and registered when the dialog opens.
            HandleSideEffects(recommendation, applyResult);

            if (applyResult.NeedsUserInput)
            {
                applyResult.ConfigurableObject.ShowConfigurationDialog();
            }
        }

        private void HandleSideEffects(RecommendationBundle recommendation, MicroflowRecommendationApplyResult applyResult)
        {
            // This registration happens for every applied recommendation, whether or not it
            // created an object.
            assistApplicationEventRegistry.RegisterAssistSuggestionSelected(recommendation, applyResult);
            
            // Only results of this subtype trigger the animation, the selection change and the
            // creation event.
            if (applyResult is ObjectCreatedRecommendationApplyResult objectCreatedResult)
            {
                animationManager.RegisterRenderer((animator) => new MicroflowObjectInsertAnimation(animator, objectCreatedResult.CreatedMicroflowObject));
                selectionHandler.Selection.Set(objectCreatedResult.CreatedMicroflowObject);

                assistApplicationEventRegistry.RegisterMicroflowObjectCreated(objectCreatedResult.CreatedMicroflowObject);
            }
        }
    }
}
