/*
 * Shows the download dialogs and turns their outcome into an optional checkout request. The
 * general dialog offers the team-server tab, plus the private-server tab when private version
 * control is enabled; another entry point offers just the private-server tab. The branch variant
 * looks up the repository's remote URI as a Sprintr project and pins the form to that project or
 * to the private repository before showing it. A cancelled dialog yields Option.None and a
 * confirmed one yields the form's checkout data.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.ProjectHandling.Checkout;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    [Service]
    internal class DownloadAppFormController : IDownloadAppFormController
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly IOpenAppFormTabsFactory openAppFormTabsFactory;
        private readonly ISprintrConnector sprintrConnector;

        public DownloadAppFormController(IVersionControlManager versionControlManager, IOpenAppFormTabsFactory openAppFormTabsFactory, ISprintrConnector sprintrConnector)
        {
            this.versionControlManager = versionControlManager;
            this.openAppFormTabsFactory = openAppFormTabsFactory;
            this.sprintrConnector = sprintrConnector;
        }

        /// <summary>
        /// The iterator runs on each enumeration, so the enabled check happens when ShowDialog
        /// calls ToArray. With private version control enabled the array is [TeamServer,
        /// PrivateServer]; otherwise it is [TeamServer].
        /// </summary>
        private IEnumerable<AppLocationFormTab> AvailableTabs
        {
            get
            {
                yield return AppLocationFormTab.TeamServer;
                if (versionControlManager.IsPrivateVersionControlEnabled())
                {
                    yield return AppLocationFormTab.PrivateServer;
                }
            }
        }

        public Zenranix.Modeler.Utility.Option<OpenAppData.Checkout> ShowDialog()
        {
            return ShowDialog(AvailableTabs.ToArray());
        }

        public Zenranix.Modeler.Utility.Option<OpenAppData.Checkout> ShowDialogForPrivateProject()
        {
            // Skips the enabled check and shows the private-server tab alone.
            return ShowDialog(new[] {AppLocationFormTab.PrivateServer});
        }
        
        private Zenranix.Modeler.Utility.Option<OpenAppData.Checkout> ShowDialog(AppLocationFormTab[] availableTabs)
        {
            var downloadAppForm = new DownloadAppForm(availableTabs, openAppFormTabsFactory);
            // ShowEtoDialog returning false means the dialog was not confirmed, which maps to an
            // empty option.
            if (!DialogUtils.ShowEtoDialog(downloadAppForm))
            {
                return Option.None;
            }
            // The returned Checkout converts implicitly to a filled option.
            return downloadAppForm.GetOpenAppData();
        }

        public Zenranix.Modeler.Utility.Option<OpenAppData.Checkout> ShowDialogForBranch(IRemoteRepository remoteRepository, IRevLine branchToCheckout)
        {
            var downloadBranchForm = new DownloadBranchForm(openAppFormTabsFactory);

            // A non-null project means the remote belongs to a Sprintr project, so the team-server
            // tab is used; null falls back to the private-server tab driven by the repository
            // itself.
            ISprintrProject sprintrProject = sprintrConnector.GetSprintrProject(remoteRepository.RemoteUri);
            if (sprintrProject != null)
            {
                // Connecting happens before the dialog is shown, so the form opens on the chosen
                // tab with its branch already set and locked.
                downloadBranchForm.ConnectToSprintrProjectBranch(sprintrProject, branchToCheckout);
            }
            else
            {
                downloadBranchForm.ConnectToPrivateServerProjectBranch(remoteRepository, branchToCheckout);
            }

            if (!DialogUtils.ShowEtoDialog(downloadBranchForm))
            {
                return Option.None;
            }
            return downloadBranchForm.GetOpenAppData();
        }
    }
}
