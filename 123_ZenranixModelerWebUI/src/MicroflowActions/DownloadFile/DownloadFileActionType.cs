/*
 * Exported through MEF as the IMicroflowActionType for the "Download file" action. Create wraps a
 * new DownloadFileAction in the given activity, and the type is offered in microflows but never in
 * rules. Both icon properties share one static image.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile
{
    [Export(typeof(IMicroflowActionType))]
    internal class DownloadFileActionType : IMicroflowActionType
    {
        private static readonly Image downloadFileIcon = Properties.Resources.DownloadFileAction;

        public MicroflowAction Create(Microflows.ActionActivity container)
        {
            return new DownloadFileAction(container);
        }

        public string Name
        {
            get { return "Download file"; }
        }

        public Image Icon
        {
            get { return downloadFileIcon; }
        }

        public string Category
        {
            // This literal must match ClientCategory.NAME, or the action is listed under a
            // category with no matching entry.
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

        public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(DownloadFileAction));

        public System.Type ActionType => typeof(DownloadFileAction);

        public Image CustomIcon => downloadFileIcon;

        /// <summary>
        /// None of its own: the icon manager gives the icon of the action type.
        /// </summary>
        public Eto.Drawing.Image CustomEtoIcon => null;
    }
}
