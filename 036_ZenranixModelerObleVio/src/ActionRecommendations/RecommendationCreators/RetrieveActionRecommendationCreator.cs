/*
 * Turns a recommended retrieve-by-association action into concrete retrieve recommendations, one
 * for each association reachable from a scope variable whose list-or-single shape matches the
 * recommended return type. For each scope variable, the association walker returns a node rooted
 * at that variable as seen from the origin object. Variables with no node are skipped. The
 * remaining child nodes are wrapped together with the injected variable name generator.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class RetrieveActionRecommendationCreator : ComplexActionRecommendationCreatorBase<IRetrieveByAssociationAction>
    {
        private readonly IVariableAssociationWalker variableAssociationWalker;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public RetrieveActionRecommendationCreator(
            IVariableAssociationWalker variableAssociationWalker,
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.variableAssociationWalker = variableAssociationWalker;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            IRetrieveByAssociationAction recommendedAction,
            IReadOnlyList<IVariable> scopeVariables,
            IMicroflowObject origin)
        {
            // Because this method uses yield return, the walker runs only as the caller enumerates
            // the result, one scope variable at a time.
            foreach (var scopeVariable in scopeVariables)
            {
                var associationNode = variableAssociationWalker.Walk(origin, scopeVariable);

                // A null node means no association can be walked from this variable, so it adds no
                // recommendations.
                if (associationNode == null)
                {
                    continue;
                }

                // Example: a ReturnType of PEList or NPEList keeps only child associations whose
                // data type, taken from the node's start, is a list. Any other return type, such
                // as PE, keeps only the non-list ones.
                var nodesWithCorrectTypeAndCardinality = associationNode.Children
                    .Where(node =>
                    {
                        var dataType = node.Association.GetDataType(node.Start);
                        var isRecommendedList = recommendedAction.ReturnType == MxType.PEList ||
                                                recommendedAction.ReturnType == MxType.NPEList;

                        return dataType.IsList == isRecommendedList;
                    });

                foreach (var node in nodesWithCorrectTypeAndCardinality)
                {
                    yield return new RetrieveByAssociationActionRecommendation(node, scopeVariable, microflowVariableNameGenerator);
                }
            }
        }
    }
}
