/*
 * Shows the download dialog in three variants: general, private project, or a preselected
 * repository branch. Each returns the chosen checkout data, or an empty option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.Checkout
{
    public interface IDownloadAppFormController
    {
        Option<OpenAppData.Checkout> ShowDialog();
        Option<OpenAppData.Checkout> ShowDialogForPrivateProject();
        Option<OpenAppData.Checkout> ShowDialogForBranch(IRemoteRepository remoteRepository, IRevLine branchToCheckout);
    }
}
