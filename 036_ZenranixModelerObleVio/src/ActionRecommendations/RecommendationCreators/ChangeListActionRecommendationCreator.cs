/*
 * Yields at most one change-list recommendation. It starts from the writable lists in scope. Clear
 * accepts any of them, while every other change function keeps only lists for which
 * RecommendationCreatorUtil finds a matching list or object in scope. The list name is prefilled
 * only when exactly one candidate remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeListActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeListActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeListActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var writableLists = RecommendationCreatorUtil.GetWritableLists(scopeVariables);

            // Clear takes no second operand, so the matching filter is skipped.
            if (recommendedAction.ChangeFunction == ChangeFunctionType.Clear)
            {
                return CreateRecommendationFromFirstList(recommendedAction, writableLists);
            }

            var writableMatchingLists = writableLists
                .Where(l => RecommendationCreatorUtil.HasMatchingListOrObject(l, scopeVariables, origin))
                .ToList();

            return CreateRecommendationFromFirstList(recommendedAction, writableMatchingLists);
        }

        private static IEnumerable<MicroflowRecommendation> CreateRecommendationFromFirstList(ChangeListActionModel recommendedAction, IReadOnlyList<IVariable> writableLists)
        {
            // With no candidates, no recommendation is offered.
            if (writableLists.Count == 0)
                return new List<MicroflowRecommendation>();

            // One candidate "Orders" gives Some("Orders"); two or more candidates give None,
            // leaving the source list unset.
            var sourceListName = writableLists.Count == 1 ? Option.Some(writableLists.First().Name) : Option.None;

            return new List<MicroflowRecommendation>
            {
                new ChangeListActionRecommendation(recommendedAction, sourceListName)
            };
        }
    }
}
