/*
 * Form part for opening an App hosted on the Team Server. The user picks one of their Team Server
 * projects, which connects at once and fetches its branches through the base class. Signing in and
 * refreshing share one button, which also reloads the collaboration information used to mark
 * branches that Zenranix Studio supports. What the form shows follows a fixed order of states: not
 * signed in, no projects, App not initialized, branches available. The chosen project is also
 * passed to the disk location part when the final OpenAppData is built.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class TeamServerFormPart : RemoteAppFormPartBase
    {
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly ISignInManager signInManager;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        private readonly IMarketRestrictions marketRestrictions;
        /// <summary>
        /// Starts as a failure until Initialize or a refresh retrieves the information. While it is
        /// a failure, no branch gets the Studio suffix.
        /// </summary>
        private Result<CollaborationProjectInfo> collaborationProjectInfoResult;

        internal ISprintrProject SprintrProject { get; set; }
        /// <summary>
        /// Set from outside; when true, the project choice is read-only.
        /// </summary>
        internal bool LockProjectChoice { get; set; }

        public TeamServerFormPart(
            ISprintrConnectorUI sprintrConnectorUI,
            ISignInManager signInManager,
            ICollaborationProvider collaborationProvider,
            IDialogs dialogs,
            IBranchLineManager branchLineManager,
            IRemoteRepositoryFactory remoteRepositoryFactory,
            IVersionControlManager versionControlManager,
            ILogManager logManager,
            IMarketRestrictions marketRestrictions,
            IDiskLocationFormPart diskLocationFormPart) :
            base(dialogs, branchLineManager, versionControlManager, diskLocationFormPart)
        {
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.signInManager = signInManager;
            this.collaborationProvider = collaborationProvider;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.marketRestrictions = marketRestrictions;
            logger = logManager.GetCurrentClassLogger();
            collaborationProjectInfoResult = Result.Failure<CollaborationProjectInfo>("Status is not yet retrieved.");
        }

        public void CollectControls(IGroup grp, GroupBoxSpec appGroup)
        {
            // The button caption is fixed when the controls are built: 'Sign in' or 'Refresh',
            // depending on the sign-in state. Either caption runs RefreshProjects.
            appGroup.AddChoiceControl(
                    "Team Server App", sprintrConnectorUI.Projects, sp => sp.Name,
                    new ComboBoxAndButtonEditController<ISprintrProject>(signInManager.IsUserSignedIn ? "Refresh" : "Sign in", RefreshProjects))
                .Get(() => SprintrProject)
                .Set(p =>
                {
                    SprintrProject = p;
                    // Choosing a project connects right away, so there is no separate Connect
                    // button on this form.
                    Connect();
                })
                .Editable(!LockProjectChoice)
                .Validate(ValidateTeamServerApp);

            // Only the first matching case in this chain adds its controls. For example, a
            // signed-in user with no projects sees the no-apps message and no branch list.
            if (!signInManager.IsUserSignedIn)
            {
                appGroup.AddLabel(
                        "Please sign in to view your Team Server Apps.")
                    .IndentControlMargin();
            }
            else if (sprintrConnectorUI.Projects.Count == 0)
            {
                appGroup.AddLabel(
                        @"It appears that you do not have any Team Server Apps.

You can open a local App and upload it to the Team Server, create a new Team Server App, or join an existing one on the online Zenranix Platform.")
                    .IndentControlMargin();
            }
            else if (!isAppInitialized)
            {
                appGroup.AddLabel("The Team Server App that you are opening has not been initialized yet. " +
                        "You can open or create a local App and then upload it to the Team Server by using the menu item 'Version Control > Upload to Version Control Server'.")
                    .IndentControlMargin();
            }
            else if (branches.Any() && isAppInitialized)
            {
                appGroup.AddComboBox("Development line", branches, GetBranchDescription)
                    .Get(() => selectedBranch)
                    .Editable(!LockBranchChoice)
                    .Set(SetBranch);

                // The notice appears only when collaboration is enabled for the chosen project and
                // the information could not be retrieved.
                if (collaborationProvider.IsCollaborationEnabled(SprintrProject) && collaborationProjectInfoResult.Failed)
                {
                    appGroup.AddLabel("Information about Zenranix Studio supported branches is not available.")
                        .IndentControlMargin();
                }

                if (selectedBranch != null)
                {
                    var diskLocationGroup = grp.AddGroupBox("Disk location");
                    diskLocationFormPart.CollectControls(diskLocationGroup);
                }
            }
        }

        private void RefreshProjects()
        {
            // If sign-in does not succeed, neither the project list nor the collaboration
            // information is refreshed.
            if (!signInManager.SignIn())
            {
                return;
            }

            // Both steps run inside one progress run: first the project list, then the
            // collaboration information.
            var progress = new Process("Refresh apps");
            progress.AddStep("Refresh list of apps", false, _ => sprintrConnectorUI.RefreshProjects());
            progress.AddStep("Refresh app information", false, _ => UpdateCollaborationStatus());
            ProgressUtil.Run(progress);
        }

        internal void Initialize()
        {
            // Under this market restriction nothing is fetched. The result then stays a failure,
            // so no branch is marked as Studio-enabled.
            if (!marketRestrictions.StudioToStudioProCollaborationDisabled)
            {
                ProgressUtil.Do("Retrieving app information...", UpdateCollaborationStatus);
            }
        }

        private void UpdateCollaborationStatus()
        {
            collaborationProjectInfoResult = collaborationProvider.RetrieveProjectInfo();
        }

        /// <summary>
        /// Checks run in order and the first failure wins: project, initialization, branch list,
        /// then branch choice. A null result means valid.
        /// </summary>
        private Validation ValidateTeamServerApp()
        {
            if (SprintrProject == null)
            {
                return Validation.BlockingError("Please select a Team Server App.");
            }

            if (!isAppInitialized)
            {
                return Validation.BlockingError("The selected Team Server App is not initialized.");
            }

            if (!branches.Any())
            {
                return Validation.BlockingError("Failed to retrieve branches for the selected Team Server App.");
            }

            if (selectedBranch == null)
            {
                return Validation.BlockingError("Please select a branch for the Team Server App.");
            }

            return null;
        }

        internal void ClearForm()
        {
            ClearBranches();
            // The project is cleared after the branches, so the validation asks for a project
            // again.
            SprintrProject = null;
        }

        private string GetBranchDescription(IRevLine revLine)
        {
            // Collaboration branches get the Studio-enabled suffix from the resources. TrimEnd
            // removes the trailing space left when there is no suffix, so 'main ' becomes 'main'.
            var studioEnabled = IsCollaborationBranch(revLine) ? Resources.WebModelerEnabledBranchSuffix : string.Empty;
            return $"{revLine.Caption} {studioEnabled}".TrimEnd();
        }

        /// <summary>
        /// True only when a project is selected and the retrieved information lists the branch's
        /// full name under that project's ID.
        /// </summary>
        private bool IsCollaborationBranch(IRevLine revLine) =>
            SprintrProject != null && collaborationProjectInfoResult.Successful && collaborationProjectInfoResult.Value.ContainsBranch(SprintrProject.ProjectID, revLine.FullName);

        /// <summary>
        /// Null when no project is chosen, which RetrieveBranches reports as a failed connection.
        /// </summary>
        protected override IRemoteRepository GetRepository()
        {
            return SprintrProject == null ? null : remoteRepositoryFactory.Create(SprintrProject);
        }

        /// <summary>
        /// For example, project 'Shop' with branch 'main' gives 'Shop-main'. Needs both a project
        /// and a branch.
        /// </summary>
        protected override string GetSuggestedProjectName()
        {
            return SprintrProject.Name + "-" + selectedBranch.Name;
        }

        /// <summary>
        /// Unlike the private server part, this also passes the chosen project to the disk location
        /// part.
        /// </summary>
        internal OpenAppData GetOpenAppData()
        {
            return diskLocationFormPart.GetOpenAppData(GetRepository(), selectedBranch, SprintrProject);
        }
    }
}
