/*
 * Holds a validation-feedback model and an optional object variable name, the name being exposed
 * as a public read-only field, and describes itself with fixed text.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ValidationFeedbackActionRecommendation : MicroflowActionRecommendation<ValidationFeedbackAction>
    {
        private readonly ValidationFeedbackActionModel model;
        public readonly Option<string> objectVariableName;

        public override string Description { get { return "Add Validation Feedback"; } }

        /// <summary>
        /// The name arrives as changeVariableName and is stored as objectVariableName; it may be
        /// None.
        /// </summary>
        public ValidationFeedbackActionRecommendation(ValidationFeedbackActionModel model, Option<string> changeVariableName)
        {
            this.model = model;
            this.objectVariableName = changeVariableName;
        }
    }
}
