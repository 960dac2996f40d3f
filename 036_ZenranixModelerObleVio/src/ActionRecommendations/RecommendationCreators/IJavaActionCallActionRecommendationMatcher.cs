/*
 * Internal contract that decides whether a project Java action fits a recommended Java action
 * call, given the variables in scope and the microflow object the suggestion starts from.
 */
using System.Collections.Generic;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    internal interface IJavaActionCallActionRecommendationMatcher
    {
        bool MatchesRecommendation(
            JavaAction javaAction,
            JavaActionCallActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables,
            IMicroflowObject origin);
    }
}
