/*
 * Builds Java action call recommendations from every Java action in the origin's project. The
 * matcher keeps those whose return and parameters fit the recommended action and the variables in
 * scope. The survivors are sorted by the scorer's value for the origin's module, highest first,
 * and each is wrapped in a recommendation that shares the single injected action creator.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    internal class JavaActionCallActionRecommendationCreator : ComplexActionRecommendationCreatorBase<JavaActionCallActionModel>
    {
        private readonly IJavaActionCallActionCreator javaActionCreator;
        private readonly IJavaActionCallActionRecommendationMatcher matcher;
        private readonly IJavaActionCallActionRecommendationScorer scorer;
        private readonly IJavaActionCallActionProvider actionProvider;

        public JavaActionCallActionRecommendationCreator(IJavaActionCallActionCreator javaActionCreator,
            IJavaActionCallActionRecommendationMatcher matcher,
            IJavaActionCallActionRecommendationScorer scorer,
            IJavaActionCallActionProvider actionProvider)
        {
            this.javaActionCreator = javaActionCreator;
            this.matcher = matcher;
            this.scorer = scorer;
            this.actionProvider = actionProvider;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(JavaActionCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // ToList materializes the result, so the matcher and scorer run once per action
            // however often the caller enumerates it. OrderByDescending is stable, so actions with
            // equal scores keep the provider's order.
            return actionProvider
                .GetJavaActions(origin.GetProject())
                .Where(ja => matcher.MatchesRecommendation(ja, recommendedAction, scopeVariables, origin))
                .OrderByDescending(ja => scorer.CalculateScore(ja, origin.GetModule()))
                .Select(mfActionType => new JavaActionCallActionRecommendation(mfActionType, javaActionCreator))
                .ToList();
        }
    }
}
