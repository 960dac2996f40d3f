/*
 * Builds Java action call suggestions from the project's Java actions. It keeps those the matcher
 * accepts for the model, scope and origin, ranks them by the scorer's value for the origin's
 * module, and wraps each one with the shared action creator. The list is built eagerly, so the
 * matcher and scorer run when CreateInternal is called.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Features.ObleVio;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Activities.JavaActionCalls;
using Zenranix.Modeler.Microflows.ExclusiveMerges;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.Services;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class JavaActionCallActionRecommendationCreator :
        ComplexActionRecommendationCreatorBase<JavaActionCallActionModel>
    {
        /// <summary>
        /// Passed into each suggestion, which uses it to build the call action.
        /// </summary>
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

        protected override System.Collections.Generic.IEnumerable<MicroflowRecommendation> CreateInternal(
            JavaActionCallActionModel recommendedAction,
            System.Collections.Generic.IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Example: name-ordered matches A, B and C scoring 1, 3 and 1 come out as B, A, C,
            // because OrderByDescending keeps ties in their input order.
            return actionProvider.GetJavaActions(origin.GetProject())
                .Where(ja => matcher.MatchesRecommendation(ja, recommendedAction, scopeVariables, origin))
                .OrderByDescending(ja => scorer.CalculateScore(ja, origin.GetModule()))
                .Select(mfActionType => new JavaActionCallActionRecommendation(mfActionType, javaActionCreator))
                .ToList<MicroflowRecommendation>();
        }
    }
}
