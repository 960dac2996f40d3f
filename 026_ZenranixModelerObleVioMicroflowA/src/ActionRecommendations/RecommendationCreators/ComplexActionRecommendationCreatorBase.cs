/*
 * Typed base for creators that each handle one recommended-action model type. The public, untyped
 * Create casts the model to TRecommendedAction and hands it to the subclass's CreateInternal. The
 * cast throws when the model has another type, so the "is" test in IsApplicableToRecommendedAction
 * has to pass before Create is called.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    public abstract class ComplexActionRecommendationCreatorBase<TRecommendedAction> : IRecommendationCreator where TRecommendedAction : IMxObject
    {
        protected abstract IEnumerable<MicroflowRecommendation> CreateInternal(TRecommendedAction recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin);

        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return CreateInternal((TRecommendedAction)recommendedAction, scopeVariables, origin);
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            return recommendedAction is TRecommendedAction;
        }
    }
}
