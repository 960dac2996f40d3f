/*
 * Exported through MEF as the IMicroflowActionType for the "Close page" action. Create builds a
 * CloseFormAction inside the given activity, and the type is allowed in microflows but not in
 * rules. Icon and CustomIcon return the same image, which is loaded once into a static field.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions
{
    [Export(typeof(IMicroflowActionType))]
    internal class CloseFormActionType : IMicroflowActionType
    {
        private static readonly Image icon = Properties.Resources.CloseFormAction;

        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new CloseFormAction(container);
        }

        public string Name
        {
            get { return "Close page"; }
        }

        public Image Icon
        {
            get { return icon; }
        }

        public string Category
        {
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

        /// <summary>
        /// Asks AllowedFlowsAttribute for CloseFormAction's allowed flows on every access; the
        /// result is not cached here.
        /// </summary>
        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(CloseFormAction));

        public System.Type ActionType => typeof(CloseFormAction);

        public Image CustomIcon => icon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
