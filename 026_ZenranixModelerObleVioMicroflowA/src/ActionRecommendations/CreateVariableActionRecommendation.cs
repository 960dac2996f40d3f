/*
 * Recommends a create-variable action of one data type. The description shows the type's string
 * form, user input is required, and ConfigureAction sets the variable's type and a generated name
 * that fits the containing microflow.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class CreateVariableActionRecommendation : MicroflowActionRecommendation<CreateVariableAction>
    {
        private readonly DataType dataType;
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;

        public CreateVariableActionRecommendation(DataType dataType, IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.dataType = dataType;
            this.variableNameGenerator = variableNameGenerator;
        }

        /// <summary>
        /// The label uses DataType.ToString(), so it shows whatever text that type produces.
        /// </summary>
        public override string Description => $"Create {dataType.ToString()} variable";

        public override string RecommendationGroup => "Create variable";

        protected override bool NeedsUserInput => true;

        protected override void ConfigureAction(CreateVariableAction action)
        {
            base.ConfigureAction(action);
            action.VariableDataType = dataType;
            // Passes the data type and an empty suggestion, so the generator alone chooses the
            // name; this reads the action's container, so the action must already be placed.
            action.VariableName = variableNameGenerator.GenerateVariableName(action.Container.GetMicroflow(), dataType, "");
        }
    }
}
