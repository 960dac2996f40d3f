/*
 * Turns an action recommended for a suggestion point into microflow recommendations. It picks the
 * one registered creator that accepts the action and narrows the point's scope variables through
 * the filter service. The creator then builds the results from the action, the filtered variables
 * and the point's origin object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    internal class MicroflowActionRecommendationFactory : IMicroflowActionRecommendationFactory
    {
        private readonly IEnumerable<IRecommendationCreator> recommendationCreators;
        private readonly IScopeVariablesFilter scopeVariablesFilter;

        public MicroflowActionRecommendationFactory(
            IEnumerable<IRecommendationCreator> recommendationCreators,
            IScopeVariablesFilter scopeVariablesFilter
        )
        {
            // A null creator collection is rejected here, at construction, rather than on first
            // use.
            this.recommendationCreators = recommendationCreators ??
                                          throw new ArgumentNullException(
                                              nameof(recommendationCreators));
            this.scopeVariablesFilter = scopeVariablesFilter;
        }

        public IEnumerable<MicroflowRecommendation> Create(ISuggestionPoint suggestionPoint, IMxObject recommendedAction)
        {
            var recommendationCreator = GetRecommendationCreator(recommendedAction);
            if (recommendationCreator == null)
            {
                // Thrown when no registered creator accepts the action.
                throw new Exception("Unsupported microflow action");
            }

            var scopeVariables = scopeVariablesFilter.Filter(suggestionPoint.OriginObject, suggestionPoint.ScopeVariables);
            return recommendationCreator.Create(recommendedAction, scopeVariables, suggestionPoint.OriginObject);
        }

        private IRecommendationCreator GetRecommendationCreator(IMxObject recommendedAction)
        {
            // SingleOrDefault returns null when no creator applies and throws
            // InvalidOperationException when two or more do. Each action type must therefore be
            // claimed by at most one creator.
            return recommendationCreators.SingleOrDefault(recommendationCreator =>
                recommendationCreator.IsApplicableToRecommendedAction(recommendedAction));
        }
    }
}
