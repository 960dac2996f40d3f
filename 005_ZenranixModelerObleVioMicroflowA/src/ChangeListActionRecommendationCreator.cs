/*
 * Suggests at most one change-list action for the writable lists in scope. Unless the function is
 * a clear, it first narrows the candidates, and it pre-fills the target list only when exactly one
 * candidate is left.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeListActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeListActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            ChangeListActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var writableLists = scopeVariables.GetWritableLists();

            // Clearing needs nothing but the list, so every writable list qualifies.
            if (recommendedAction.ChangeFunction == ChangeFunctionType.Clear)
            {
                return CreateRecommendationFromFirstList(recommendedAction, writableLists);
            }

            // Other functions keep only the lists for which HasMatchingListOrObject finds a
            // partner among the scope variables.
            var samePropertyLists = writableLists.Where(l => l.HasMatchingListOrObject(scopeVariables, origin)).ToList();
            return CreateRecommendationFromFirstList(recommendedAction, samePropertyLists);
        }

        private static IEnumerable<MicroflowRecommendation> CreateRecommendationFromFirstList(
            ChangeListActionModel recommendedAction,
            IReadOnlyList<IVariable> writableLists)
        {
            // No candidate means no suggestion at all, rather than one with an empty target.
            if (writableLists.Count == 0)
            {
                return new List<MicroflowRecommendation>();
            }

            // Example: the candidates [Orders] give Some("Orders"), while [Orders, Lines] give
            // None and leave the target unset.
            Option<string> changeVariableName = (writableLists.Count == 1)
                ? Option.Some(writableLists.First().Name)
                : Option.None;

            return new List<MicroflowRecommendation>
            {
                new ChangeListActionRecommendation(recommendedAction, changeVariableName)
            };
        }
    }
}
