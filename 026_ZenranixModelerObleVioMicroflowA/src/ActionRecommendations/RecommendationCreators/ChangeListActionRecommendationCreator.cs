/*
 * Builds at most one change-list recommendation from the writable lists in scope. A clear may use
 * any writable list. Every other change function only considers lists that have a matching list or
 * object in scope. In both cases the shared helper decides whether a list name can be prefilled.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeListActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeListActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeListActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var writableLists = RecommendationCreatorUtil.GetWritableLists(scopeVariables);

            //when recommended to clear any list, just pick the first we can find
            //since when a validation error occurs for this action, the user will have to reconfigure it anyway
            if (recommendedAction.ChangeFunction == ChangeFunctionType.Clear)
            {
                return CreateRecommendationFromFirstList(recommendedAction, writableLists);
            }

            // This filter uses the same scope variables and origin that were passed to the
            // creator.
            var listsWithMatchingObject = writableLists.Where(l => RecommendationCreatorUtil.HasMatchingListOrObject(l, scopeVariables, origin)).ToList();

            return CreateRecommendationFromFirstList(recommendedAction, listsWithMatchingObject);
        }

        private static IEnumerable<MicroflowRecommendation> CreateRecommendationFromFirstList(ChangeListActionModel recommendedAction, IReadOnlyList<IVariable> writableLists)
        {
            // With no candidate list, an empty list is returned and the action is not suggested.
            if (writableLists.Count == 0)
                return new List<MicroflowRecommendation>();

            // The name is prefilled only when it is unambiguous. With one candidate its name is
            // used; with two or more the option is None and the user has to pick.
            var expressionOption = writableLists.Count == 1 ? Option.Some(writableLists.First().Name) : (Option<string>)Option.None;
            return new List<MicroflowRecommendation>
            {
                new ChangeListActionRecommendation(recommendedAction, expressionOption)
            };
        }
    }
}
