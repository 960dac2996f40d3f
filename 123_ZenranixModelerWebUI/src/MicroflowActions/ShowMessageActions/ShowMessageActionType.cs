/*
 * Exported through MEF as the IMicroflowActionType for the "Show message" action. Create builds a
 * ShowMessageAction in the given activity, and the allowed flows are read from that action class's
 * attributes. The type is allowed in microflows but not in rules.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions
{
    [Export(typeof(IMicroflowActionType))]
    internal class ShowMessageActionType : IMicroflowActionType
    {
        private static readonly Image showMessageIcon = Properties.Resources.ShowMessageAction;

        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new ShowMessageAction(container);
        }

        public string Name
        {
            get { return "Show message"; }
        }

        public Image Icon
        {
            get { return showMessageIcon; }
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

        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(ShowMessageAction));

        public System.Type ActionType => typeof(ShowMessageAction);

        /// <summary>
        /// Same static image as Icon, so both properties hand out one shared instance.
        /// </summary>
        public Image CustomIcon => showMessageIcon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
