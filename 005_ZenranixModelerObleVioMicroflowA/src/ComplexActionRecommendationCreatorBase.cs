/*
 * Adapts the untyped recommendation-creator contract to a typed one. Callers test an action model
 * with IsApplicableToRecommendedAction and then call Create, which casts the model and forwards it
 * to the subclass's CreateInternal.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    public abstract class ComplexActionRecommendationCreatorBase<TRecommendedAction> : IRecommendationCreator
        where TRecommendedAction : IMxObject
    {
        protected abstract IEnumerable<MicroflowRecommendation> CreateInternal(TRecommendedAction recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin);

        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // A model of another type makes this cast throw, so the applicability check must come
            // first.
            return CreateInternal((TRecommendedAction) recommendedAction, scopeVariables, origin);
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            // False for null as well as for a model of another type.
            return recommendedAction is TRecommendedAction;
        }
    }
}
