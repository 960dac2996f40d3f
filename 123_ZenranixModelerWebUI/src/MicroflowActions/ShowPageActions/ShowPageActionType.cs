/*
 * Exported through MEF as the IMicroflowActionType for the "Show page" action, listed under client
 * activities. Create builds a ShowPageAction in the given activity, and the type is allowed in
 * microflows but not in rules.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions
{
    [Export(typeof(IMicroflowActionType))]
    internal class ShowPageActionType : IMicroflowActionType
    {
        private static readonly Image showPageIcon = Properties.Resources.ShowFormAction;

        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new ShowPageAction(container);
        }

        public string Name
        {
            get { return "Show page"; }
        }

        public Image Icon
        {
            get { return showPageIcon; }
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
        /// Recomputed from ShowPageAction's attributes on every read, because this is an expression
        /// body rather than a stored value.
        /// </summary>
        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(ShowPageAction));

        public System.Type ActionType => typeof(ShowPageAction);

        public Image CustomIcon => showPageIcon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
