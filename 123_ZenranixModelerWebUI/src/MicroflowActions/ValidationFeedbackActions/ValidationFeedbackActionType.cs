/*
 * Exported through MEF as the IMicroflowActionType for the "Validation feedback" action. Create
 * builds a ValidationFeedbackAction in the given activity, and ActionType and AllowedIn both refer
 * to that same class. The type is allowed in microflows but not in rules.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions
{
    [Export(typeof(IMicroflowActionType))]
    internal class ValidationFeedbackActionType : IMicroflowActionType
    {
        private static readonly Image validationFeedbackIcon = Properties.Resources.ValidationFeedbackAction;

        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new ValidationFeedbackAction(container);
        }

        public string Name
        {
            get { return "Validation feedback"; }
        }

        public Image Icon
        {
            get { return validationFeedbackIcon; }
        }

        public string Category
        {
            // Matches ClientCategory.NAME by text only, so the two strings have to change
            // together.
            get { return "Client activities"; }
        }

        public bool AllowedInRules
        {
            get { return false; }
        }

        public bool AllowedInMicroflows
        {
            get { return true; }
        }

        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(ValidationFeedbackAction));

        public System.Type ActionType => typeof(ValidationFeedbackAction);

        public Image CustomIcon => validationFeedbackIcon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
