/*
 * Applies a chosen assist recommendation at a suggestion point and handles what follows. The
 * recommendation applies itself and returns a result. The selection analytics event is recorded
 * for every result, and a created object also gets an insert animation, becomes the selection and
 * is recorded as created. Only after that is the configuration dialog shown, if the result needs
 * user input.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	public class MicroflowRecommendationApplier : IMicroflowRecommendationApplier
	{
		private readonly IAnimationRendererManager animationManager;
		private readonly ISelectionHandler selectionHandler;
		private readonly IAssistAnalyticsEventManager assistAnalyticsEventManager;
		private readonly IMicroflowAnalyticsEventManager microflowAnalyticsEventManager;

		public MicroflowRecommendationApplier(IAnimationRendererManager animationManager, ISelectionHandler selectionHandler, IAssistAnalyticsEventManager assistAnalyticsEventManager, IMicroflowAnalyticsEventManager microflowAnalyticsEventManager)
		{
			this.animationManager = animationManager;
			this.selectionHandler = selectionHandler;
			this.assistAnalyticsEventManager = assistAnalyticsEventManager;
			this.microflowAnalyticsEventManager = microflowAnalyticsEventManager;
		}

		public void Apply(RecommendationBundle recommendation, ISuggestionPointView suggestionPointView)
		{
			MicroflowRecommendationApplyResult result = recommendation.Recommendation.Apply(suggestionPointView);
			// Side effects run first, so the new object is already selected and animating when the
			// dialog opens.
			HandleSideEffects(recommendation, result);

			if (result.NeedsUserInput)
			{
				result.ConfigurableObject.ShowConfigurationDialog();
			}
		}

		private void HandleSideEffects(RecommendationBundle recommendation, MicroflowRecommendationApplyResult applyResult)
		{
			assistAnalyticsEventManager.RegisterAssistSuggestionSelected(recommendation, applyResult);

			// Results that created no object get only the selection analytics event.
			if (applyResult is ObjectCreatedRecommendationApplyResult objectCreatedResult)
			{
				// The renderer is passed as a factory, so the manager supplies the animator.
				animationManager.RegisterRenderer(animator => new MicroflowObjectInsertAnimation(animator, objectCreatedResult.CreatedMicroflowObject));
				selectionHandler.Selection.Set(objectCreatedResult.CreatedMicroflowObject);
				microflowAnalyticsEventManager.RegisterMicroflowObjectCreated(objectCreatedResult.CreatedMicroflowObject);
			}
		}
	}
}
