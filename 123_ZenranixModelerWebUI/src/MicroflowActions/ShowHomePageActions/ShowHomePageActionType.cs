/*
 * Exported through MEF as the IMicroflowActionType for the "Show home page" action, using the
 * desktop navigation image as its icon. Create builds a ShowHomePageAction for the given activity,
 * and the type is allowed in microflows only, not in rules.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions
{
    [Export(typeof(IMicroflowActionType))]
    internal class ShowHomePageActionType : IMicroflowActionType
    {
        private static readonly Image icon = Properties.Resources.DesktopNavigation;

        /// <summary>
        /// Each call returns a new action owned by the given activity; nothing is shared between
        /// calls.
        /// </summary>
        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new ShowHomePageAction(container);
        }

        public string Name
        {
            get { return "Show home page"; }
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

        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(ShowHomePageAction));

        public System.Type ActionType => typeof(ShowHomePageAction);

        public Image CustomIcon => icon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
