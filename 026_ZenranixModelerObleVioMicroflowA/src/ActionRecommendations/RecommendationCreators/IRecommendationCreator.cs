/*
 * Contract for creators that turn one recommended action into zero or more microflow
 * recommendations, using the variables in scope and the origin object.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [RegisterAll]
    public interface IRecommendationCreator
    {
        IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables,
            IMicroflowObject origin);

        /// <summary>
        /// Tests whether this creator handles the given action.
        /// </summary>
        bool IsApplicableToRecommendedAction(IMxObject recommendedAction);
    }
}
