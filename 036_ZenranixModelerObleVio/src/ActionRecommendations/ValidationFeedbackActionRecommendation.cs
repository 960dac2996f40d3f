/*
 * Recommends a validation-feedback action with a fixed description. It stores the model and an
 * optional object variable name, and overrides nothing that configures the action.
 */
using System;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ValidationFeedbackActionRecommendation : MicroflowActionRecommendation<ValidationFeedbackAction>
    {
        private readonly ValidationFeedbackActionModel model;
        public readonly Option<string> objectVariableName;

        public override string Description
        {
            get { return "Add Validation Feedback"; }
        }

        public ValidationFeedbackActionRecommendation(ValidationFeedbackActionModel model, Option<string> changeVariableName)
        {
            this.model = model;
            // The constructor's changeVariableName parameter is stored in the public field
            // objectVariableName.
            objectVariableName = changeVariableName;
        }
    }
}
