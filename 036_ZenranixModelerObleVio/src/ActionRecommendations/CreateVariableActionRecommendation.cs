/*
 * Recommends creating a variable of one data type. The type is fixed at construction and appears
 * in the description, for example "Create Integer variable" when the type prints as Integer. When
 * the action is inserted, ConfigureAction sets that type and asks the name generator for a
 * variable name. Apply then reports that the user must still give input.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.Model;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;


using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class CreateVariableActionRecommendation : MicroflowActionRecommendation<CreateVariableAction>
    {
        private readonly DataType dataType;
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;


        public CreateVariableActionRecommendation(DataType dataType,
            IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.dataType = dataType;
            this.variableNameGenerator = variableNameGenerator;
        }


        public override String Description
            => "Create " + this.dataType + " variable";


        public override string RecommendationGroup =>
            "Create variable";


        protected override Boolean NeedsUserInput => true;


        protected override void ConfigureAction(CreateVariableAction action)
        {
            base.ConfigureAction(action);
            action.VariableDataType = this.dataType;
            // The generator receives the microflow reached through the action's container,
            // together with the same data type written on the line above.
            action.VariableName = this.variableNameGenerator.GenerateVariableName(
                action.Container.GetMicroflow(), this.dataType);
        }
    }
}
