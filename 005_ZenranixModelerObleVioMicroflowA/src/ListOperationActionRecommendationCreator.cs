/*
 * Builds at most one list-operation recommendation from the list variables in scope. Head, Find,
 * Filter, Sort and Tail only need some list, so every list in scope is a candidate for them. Other
 * operations keep only the lists for which another variable is an object or list of the same or a
 * specialized entity. No lists in scope, or no candidate for a two-input operation, yields an
 * empty result.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ListOperationActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ListOperationActionModel>
    {
        private readonly List<ListOperationType> OperationsThatNeedOneList = new List<ListOperationType>
        {
            ListOperationType.Head,
            ListOperationType.Find,
            ListOperationType.Filter,
            ListOperationType.Sort,
            ListOperationType.Tail,
        };
        
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ListOperationActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var allLists = 
                RecommendationCreatorUtil.GetAllLists(scopeVariables);

            var output = new List<MicroflowRecommendation>();
            // Returning early skips the operation check, so a scope without lists never produces a
            // recommendation.
            if (allLists.Count == 0)
            {
                return output;
            }

            if (OperationsThatNeedOneList.Contains(recommendedAction.Operation))
            {
                output.Add(CreateListOperationRecommendation(recommendedAction, allLists));
            }
            else
            {
                // assume only 2 inputs; others would come out as complex activities, not things this special-case class creator should handle
                var listsThatHaveMatchingListOrObject = 
                    allLists.Where(l => RecommendationCreatorUtil.HasMatchingListOrObject(l, scopeVariables, origin)).ToList();
                if (listsThatHaveMatchingListOrObject.Count > 0)
                {
                    output.Add(CreateListOperationRecommendation(recommendedAction, listsThatHaveMatchingListOrObject));
                }
                else
                {
                    return output;
                }
            }

            return output;
        }
        
        /// <summary>
        /// A list name is only preset when exactly one candidate remains; for example, Sort with
        /// two lists in scope passes Option.None. Candidates come from GetAllLists, so they are not
        /// filtered on AllowChanges despite the parameter name.
        /// </summary>
        private ListOperationActionRecommendation CreateListOperationRecommendation(ListOperationActionModel recommendedAction, IReadOnlyList<IVariable> writableLists)
        {
            if (writableLists.Count != 1)
            {
                return new ListOperationActionRecommendation(recommendedAction, Option.None);
            }

            return new ListOperationActionRecommendation(recommendedAction, writableLists.First().Name);
        }
    }
}
