/*
 * Turns a recommended list operation into at most one recommendation. Nothing is produced when no
 * list variable is in scope. The operations in the single-list set need only one list. Any other
 * operation also needs a list for which another object or list variable of the same or a
 * specialized entity is in scope. The list name is filled in only when exactly one candidate
 * remains.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    public class ListOperationActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ListOperationActionModel>
    {
        /// <summary>
        /// The operations listed here are recommended whenever any list exists, with no search for
        /// a second operand.
        /// </summary>
        private readonly List<ListOperationType> OperationsThatNeedOneList = new List<ListOperationType>()
            {ListOperationType.Head, ListOperationType.Find, ListOperationType.Filter, ListOperationType.Sort, ListOperationType.Tail};

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ListOperationActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var allLists = RecommendationCreatorUtil.GetAllLists(scopeVariables);
            var recommendations = new List<MicroflowRecommendation>();

            if (allLists.Count == 0)
            {
                return recommendations;
            }

            if (OperationsThatNeedOneList.Contains(recommendedAction.Operation))
            {
                recommendations.Add(CreateListOperationRecommendation(recommendedAction, allLists));
            }
            else
            {
                // A list counts only if a different object or list variable whose entity equals
                // the list's entity, or specializes it, is in scope.
                var compatibleLists = allLists.Where(l => RecommendationCreatorUtil.HasMatchingListOrObject(l, scopeVariables, origin)).ToList();
                if (compatibleLists.Count > 0)
                {
                    recommendations.Add(CreateListOperationRecommendation(recommendedAction, compatibleLists));
                }
                else
                {
                    return recommendations; // If the operation requires two lists and there's no compatible pair, we don't recommend
                }
            }

            return recommendations;
        }

        private ListOperationActionRecommendation CreateListOperationRecommendation(ListOperationActionModel recommendedAction, 
            IReadOnlyList<IVariable> writableLists)
        {
            // A target is prefilled only when it is unambiguous. With two candidate lists the
            // recommendation carries Option.None; with one, it carries that list's name.
            if (writableLists.Count != 1)
            {
                return new ListOperationActionRecommendation(recommendedAction, Option.None);
            }

            var list = writableLists.First();
            return new ListOperationActionRecommendation(recommendedAction, list.Name);
        }
    }
}
