/*
 * Recommends calls to Java actions. The provider supplies the project's Java actions, and the
 * matcher keeps those that fit the model, the scope variables and the origin. The scorer ranks the
 * survivors against the origin's module, highest first. Each survivor becomes a recommendation
 * that carries the call-action creator.
 */
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    class JavaActionCallActionRecommendationCreator : ComplexActionRecommendationCreatorBase<JavaActionCallActionModel>
    {
        private readonly IJavaActionCallActionCreator javaActionCreator;
        private readonly IJavaActionCallActionRecommendationMatcher matcher;
        private readonly IJavaActionCallActionRecommendationScorer scorer;
        private readonly IJavaActionCallActionProvider actionProvider;

        public JavaActionCallActionRecommendationCreator(IJavaActionCallActionCreator javaActionCreator, IJavaActionCallActionRecommendationMatcher matcher,
            IJavaActionCallActionRecommendationScorer scorer, IJavaActionCallActionProvider actionProvider)
        {
            this.javaActionCreator = javaActionCreator;
            this.matcher = matcher;
            this.scorer = scorer;
            this.actionProvider = actionProvider;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(JavaActionCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // ToList makes the matcher and scorer run once here rather than on every enumeration;
            // OrderByDescending is stable, so equal scores keep the provider's name order.
            var list = actionProvider.GetJavaActions(origin.GetProject()).Where(ja => matcher.MatchesRecommendation(ja, recommendedAction, scopeVariables, origin)).OrderByDescending(ja => scorer.CalculateScore(ja, origin.GetModule())).ToList();

            var recommendations = list.Select(mfActionType => new JavaActionCallActionRecommendation(mfActionType, javaActionCreator)).ToList<JavaActionCallActionRecommendation>();
            return recommendations;
        }
    }
}
