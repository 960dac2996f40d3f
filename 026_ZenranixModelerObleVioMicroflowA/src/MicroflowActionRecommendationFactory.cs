/*
 * Turns one recommended action from the service into microflow recommendations for a suggestion
 * point. It picks the registered creator that says it applies to the action, and the filter
 * narrows the point's scope variables for its origin object. The creator then builds the
 * recommendations from the action, those variables and the origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    internal class MicroflowActionRecommendationFactory : IMicroflowActionRecommendationFactory
    {
        private readonly IEnumerable<IRecommendationCreator> recommendationCreators;
        private readonly IScopeVariablesFilter scopeVariablesFilter;

        public MicroflowActionRecommendationFactory(IEnumerable<IRecommendationCreator> recommendationCreators,
            IScopeVariablesFilter scopeVariablesFilter)
        {
            this.recommendationCreators = recommendationCreators ?? throw new ArgumentNullException(nameof(recommendationCreators));
            this.scopeVariablesFilter = scopeVariablesFilter;
        }

        public IEnumerable<MicroflowRecommendation> Create(ISuggestionPoint suggestionPoint, IMxObject recommendedAction)
        {
            var creator = GetRecommendationCreator(recommendedAction);

            // When no creator applies, this is an error rather than an empty result.
            if (creator == null)
            {
                throw new Exception("Unsupported microflow action");
            }

            var currentScopeVariables = scopeVariablesFilter.Filter(suggestionPoint.OriginObject, suggestionPoint.ScopeVariables);

            return creator.Create(recommendedAction, currentScopeVariables, suggestionPoint.OriginObject);
        }

        private IRecommendationCreator GetRecommendationCreator(IMxObject recommendedAction)
        {
            // SingleOrDefault gives null when no creator applies and throws when more than one
            // does, so each action must match at most one creator.
            return recommendationCreators.SingleOrDefault(recommendationCreator =>
                recommendationCreator.IsApplicableToRecommendedAction(recommendedAction));
        }
    }
}
