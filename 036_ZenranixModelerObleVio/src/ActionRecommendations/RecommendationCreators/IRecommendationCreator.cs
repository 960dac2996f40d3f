/*
 * Contract that turns one recommended action into zero or more microflow recommendations, using
 * the scope variables and origin object of the suggestion point.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [RegisterAll]
    public interface IRecommendationCreator
    {
        IEnumerable<MicroflowRecommendation> Create(
            IMxObject recommendedAction,
            IReadOnlyList<IVariable> scopeVariables,
            IMicroflowObject origin);

        /// <summary>
        /// Answers whether this creator applies to the given recommended action before Create is
        /// called with it.
        /// </summary>
        bool IsApplicableToRecommendedAction(IMxObject recommendedAction);
    }
}
