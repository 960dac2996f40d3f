/*
 * Recommends a retrieve over one association, starting from a given variable. The label describes
 * either a single object or a list, depending on the association's data type from the node's start
 * side. Insertion sets an association retrieve source and a generated output variable name, and no
 * further input is needed.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class RetrieveByAssociationActionRecommendation : MicroflowActionRecommendation<RetrieveAction>
    {
        private readonly IAssociationNode node;
        private readonly IVariable variable;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public RetrieveByAssociationActionRecommendation(IAssociationNode node, IVariable variable,
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.node = node;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
            this.variable = variable;
        }

        protected override bool NeedsUserInput => false;

        public override string Description
        {
            get
            {
                // The data type is read from the association as seen from node.Start, and it
                // decides which of the two labels is used.
                DataType dataType = node.Association.GetDataType(node.Start);

                if (!dataType.IsList)
                {
                    // For a single Customer reached from variable order, this gives Retrieve a
                    // Customer connected to "order"; the article comes from GetAOrAnArticle.
                    return "Retrieve " + StringUtil.GetAOrAnArticle(dataType.EntityId.Name) + " " +
                           dataType.EntityId.Name + " connected to \"" + variable.Name + "\"";
                }

                // For a list the label names the path, as in Retrieve a list of OrderLine from
                // "order/Order_OrderLine".
                return "Retrieve a list of " + dataType.EntityId.Name + " from \"" + variable.Name +
                       "/" + node.Association.Name + "\"";
            }
        }

        public override string RecommendationGroup => "Retrieve over association";

        protected override void ConfigureAction(RetrieveAction action)
        {
            base.ConfigureAction(action);

            AssociationIdentifier retrieveOverAssociationId = node.Association.Identifier;
            action.RetrieveSource = new AssociationRetrieveSource(action)
            {
                AssociationId = retrieveOverAssociationId,
                StartVariableName = variable.Name
            };

            // The output variable's type is resolved from the action, the start variable and the
            // association id, then named within the action's microflow.
            DataType dataTypeOfRetrieveOverAssociation =
                AssociationRetrieveSourceHelpers.GetVariableAssociationDataType(action, variable,
                    retrieveOverAssociationId);
            action.VariableName = microflowVariableNameGenerator.GenerateVariableName(
                action.Container.GetMicroflow(), dataTypeOfRetrieveOverAssociation);
        }
    }
}
