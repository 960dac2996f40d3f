/*
 * Produces retrieve-by-association recommendations. For each variable in scope it walks the
 * associations reachable from that variable at the origin. It keeps the direct child associations
 * whose list-ness matches the recommended return type and yields one recommendation per kept
 * association. The method is an iterator, so the walks run only as the caller enumerates the
 * results.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class RetrieveActionRecommendationCreator : ComplexActionRecommendationCreatorBase<IRetrieveByAssociationAction>
    {
        private readonly IVariableAssociationWalker variableAssociationWalker;
        /// <summary>
        /// The name generator is not used here; it is handed to each recommendation.
        /// </summary>
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public RetrieveActionRecommendationCreator(IVariableAssociationWalker variableAssociationWalker, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.variableAssociationWalker = variableAssociationWalker;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(IRetrieveByAssociationAction recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            foreach (var scopeVariable in scopeVariables)
            {
                var traversedTree = variableAssociationWalker.Walk(origin, scopeVariable);

                // A null tree means nothing was walked from this variable, so it adds no
                // recommendations and the loop moves on to the next one.
                if (traversedTree == null)
                    continue;

                var validAssociations = traversedTree.Children.Where(node =>
                {
                    // The association's data type is read relative to the node's start.
                    var dataType = node.Association.GetDataType(node.Start);
                    // Only the PEList and NPEList return types call for list associations, and
                    // every other return type, Void included, selects non-list ones; for example,
                    // ReturnType PE keeps only children whose data type is not a list.
                    var shouldIncludeListAssociations = recommendedAction.ReturnType == MxType.PEList || recommendedAction.ReturnType == MxType.NPEList;
                    var datatypeMatched = dataType.IsList == shouldIncludeListAssociations;
                    return datatypeMatched;
                });

                foreach (var validAssociation in validAssociations)
                {
                    yield return new RetrieveByAssociationActionRecommendation(validAssociation, scopeVariable, microflowVariableNameGenerator);
                }
            }
        }
    }
}
