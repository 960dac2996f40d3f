/*
 * Download dialog preset to one repository and branch. It builds a team-server tab and a
 * private-server tab, both in DownloadNew mode. One of the Connect methods, called before the
 * dialog is shown, connects the matching tab, sets and locks the branch, and records that tab in
 * selectedTab. Control collection and result retrieval both switch on selectedTab, so only the
 * connected tab is shown and asked for data.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class DownloadBranchForm : DefaultFormSpec
    {
        private readonly TeamServerFormPart teamServerTab;
        private readonly PrivateServerFormPart privateServerTab;
        /// <summary>
        /// Set by the Connect methods; CollectControls and GetOpenAppData both branch on it.
        /// </summary>
        private AppLocationFormTab selectedTab;

        public DownloadBranchForm(IOpenAppFormTabsFactory openAppFormTabsFactory)
        {
            teamServerTab = openAppFormTabsFactory.CreateTeamServerTab(DiskLocationOption.DownloadNew);
            privateServerTab = openAppFormTabsFactory.CreatePrivateServerTab(DiskLocationOption.DownloadNew);
        }

        public override string Title => "Download from Version Control Server";

        public override string HelpPageName => "download-from-version-control-dialog";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The group box is added before the switch, so it appears even if selectedTab matches
            // neither case.
            GroupBoxSpec appGroup = grp.AddGroupBox("Where is your App stored?");

            switch (selectedTab)
            {
                case AppLocationFormTab.TeamServer:
                    teamServerTab.CollectControls(grp, appGroup);
                    break;
                case AppLocationFormTab.PrivateServer:
                    privateServerTab.CollectControls(grp, appGroup);
                    break;
            }
        }

        public override void OnLoad()
        {
            // Only the team-server tab is initialised here; the private-server tab is prepared
            // through InitializeWithRepository in ConnectToPrivateServerProjectBranch.
            teamServerTab.Initialize();
            base.OnLoad();
        }

        internal void ConnectToSprintrProjectBranch(ISprintrProject sprintrProject, IRevLine branch)
        {
            teamServerTab.SprintrProject = sprintrProject;
            // Locking the project keeps the user on the Sprintr project found for the remote URI.
            teamServerTab.LockProjectChoice = true;
            ConnectToBranch(teamServerTab, branch);
            selectedTab = AppLocationFormTab.TeamServer;
        }

        internal void ConnectToPrivateServerProjectBranch(IRemoteRepository repository, IRevLine branch)
        {
            privateServerTab.InitializeWithRepository(repository);
            ConnectToBranch(privateServerTab, branch);
            selectedTab = AppLocationFormTab.PrivateServer;
        }

        /// <summary>
        /// Shared by both tabs: the tab is connected first, then given the branch, then the branch
        /// choice is locked.
        /// </summary>
        private static void ConnectToBranch(RemoteAppFormPartBase tab, IRevLine branch)
        {
            tab.Connect();
            tab.SetBranch(branch);
            tab.LockBranchChoice = true;
        }

        public OpenAppData.Checkout GetOpenAppData()
        {
            switch (selectedTab)
            {
                case AppLocationFormTab.TeamServer:
                    return (OpenAppData.Checkout) teamServerTab.GetOpenAppData();
                case AppLocationFormTab.PrivateServer:
                    return (OpenAppData.Checkout) privateServerTab.GetOpenAppData();
                default:
                    // Reached when selectedTab matches neither case, for example when no Connect
                    // method was called.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
