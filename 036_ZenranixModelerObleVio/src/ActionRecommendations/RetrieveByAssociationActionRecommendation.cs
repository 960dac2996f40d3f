/*
 * Recommends retrieving objects over an association, starting from a given variable. The
 * description uses the association's data type as seen from the node's start side. ConfigureAction
 * installs an association retrieve source and then names the output variable from the data type
 * the helper derives for that action.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class RetrieveByAssociationActionRecommendation : MicroflowActionRecommendation<RetrieveAction>
    {
        private readonly IAssociationNode node;
        private readonly IVariable variable;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public RetrieveByAssociationActionRecommendation(IAssociationNode node, IVariable variable, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.node = node;
            this.variable = variable;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override bool NeedsUserInput
        {
            get { return false; }
        }

        public override string Description
        {
            get
            {
                // The data type depends on which end the node starts from, which decides whether a
                // list or a single object is retrieved.
                var dataType = node.Association.GetDataType(node.Start);
                if (dataType.IsList)
                    return $"Retrieve a list of {dataType.EntityId.Name} from \"{variable.Name}/{node.Association.Name}\"";

                // The single-object form prefixes the entity name with its article and refers only
                // to the start variable.
                return $"Retrieve {dataType.EntityId.Name.GetAOrAnArticle()} {dataType.EntityId.Name} connected to \"{variable.Name}\"";
            }
        }

        public override string RecommendationGroup
        {
            get { return "Retrieve over association"; }
        }

        protected override void ConfigureAction(RetrieveAction action)
        {
            base.ConfigureAction(action);

            var associationId = node.Association.Identifier;

            // The start variable is referred to by name, not by reference.
            action.RetrieveSource = new AssociationRetrieveSource(action)
            {
                AssociationId = associationId,
                StartVariableName = variable.Name
            };

            var variableDataType = AssociationRetrieveSourceHelpers.GetVariableAssociationDataType(action, variable, associationId);
            // The name is generated against the microflow that contains the action, using the type
            // from the helper rather than the one computed for Description.
            action.VariableName = microflowVariableNameGenerator.GenerateVariableName(action.Container.GetMicroflow(), variableDataType);
        }
    }
}
