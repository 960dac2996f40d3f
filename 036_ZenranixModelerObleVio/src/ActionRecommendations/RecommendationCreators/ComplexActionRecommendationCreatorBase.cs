/*
 * Adapts the untyped recommendation-creator interface to one model type.
 * IsApplicableToRecommendedAction tests the model's type, and Create casts it and hands it on to
 * the subclass's CreateInternal.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    public abstract class ComplexActionRecommendationCreatorBase<TRecommendedAction> : IRecommendationCreator where TRecommendedAction : IMxObject
    {
        protected abstract IEnumerable<MicroflowRecommendation> CreateInternal(TRecommendedAction recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin);

        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The cast relies on the caller having checked IsApplicableToRecommendedAction first;
            // a model of another type throws InvalidCastException here.
            return CreateInternal((TRecommendedAction)recommendedAction, scopeVariables, origin);
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            // Returns false for null.
            return recommendedAction is TRecommendedAction;
        }
    }
}
