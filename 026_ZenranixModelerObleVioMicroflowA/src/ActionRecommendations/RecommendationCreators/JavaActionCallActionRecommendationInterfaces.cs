/*
 * Contracts for recommending Java action calls: a provider supplies a project's Java actions, a
 * scorer gives each one a long score for a module, and a matcher checks a candidate against the
 * recommended call, the scope variables and the origin.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    public interface IJavaActionCallActionProvider
    {
        IEnumerable<JavaAction> GetJavaActions(IProject project);
    }

    public interface IJavaActionCallActionRecommendationScorer
    {
        long CalculateScore(JavaAction javaAction, IModule module);
    }

    interface IJavaActionCallActionRecommendationMatcher
    {
        bool MatchesRecommendation(JavaAction javaAction, JavaActionCallActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin);
    }

}
