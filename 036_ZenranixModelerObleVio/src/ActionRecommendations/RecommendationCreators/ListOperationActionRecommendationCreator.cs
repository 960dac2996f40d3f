/*
 * Builds at most one list-operation recommendation from the lists in scope. Head, Find, Filter,
 * Sort and Tail accept any list. Other operations need a list for which some other scope variable
 * has a compatible entity. When exactly one candidate list remains, its name goes into the
 * recommendation; otherwise no name is set.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ListOperationActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ListOperationActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ListOperationActionModel recommendedAction, 
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // All lists count here, including those whose variables disallow changes.
            var lists = RecommendationCreatorUtil.GetAllLists(scopeVariables);

            var recommendations = new List<MicroflowRecommendation>();
            if (lists.Count == 0)
            {
                return recommendations;
            }
            else if (this.OperationsThatNeedOneList.Contains(recommendedAction.Operation))
            {
                recommendations.Add(this.CreateListOperationRecommendation(recommendedAction, lists));
            }
            else
            {
                // Example: lists A and B plus an object C of A's entity. Only A passes, so A's
                // name is put into the recommendation.
                var matchingLists = lists.Where(list => RecommendationCreatorUtil.HasMatchingListOrObject(list, scopeVariables, origin)).ToList();
                if (matchingLists.Count > 0)
                {
                    recommendations.Add(this.CreateListOperationRecommendation(recommendedAction, matchingLists));
                }
                else
                {
                    return recommendations;
                }
            }

            return recommendations;
        }

        private ListOperationActionRecommendation CreateListOperationRecommendation(ListOperationActionModel recommendedAction, IReadOnlyList<IVariable> writableLists)
        {
            // Two or more candidates leave the list unset instead of picking one. An empty list
            // never reaches this point, because both branches in CreateInternal pass at least one
            // list.
            if (writableLists.Count != 1)
            {
                return new ListOperationActionRecommendation(recommendedAction, Option.None);
            }

            return new ListOperationActionRecommendation(recommendedAction, writableLists.First().Name);
        }

        /// <summary>
        /// Any operation not in this list goes through the matching-list branch in CreateInternal.
        /// </summary>
        private readonly List<MarsService.Model.ListOperationType> OperationsThatNeedOneList = new List<MarsService.Model.ListOperationType>
        {
            MarsService.Model.ListOperationType.Head,
            MarsService.Model.ListOperationType.Find,
            MarsService.Model.ListOperationType.Filter,
            MarsService.Model.ListOperationType.Sort,
            MarsService.Model.ListOperationType.Tail
        };
    }
}
