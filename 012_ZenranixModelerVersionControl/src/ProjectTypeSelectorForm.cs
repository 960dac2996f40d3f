/*
 * Backs a form for choosing where an App is stored: a Team Server project, a private repository
 * address, or a local project whose controls a subclass supplies. OnLoad settles the chosen type
 * against AvailableTypes and, unless offline-first mode is on, loads collaboration info.
 * CollectBaseControls builds a type switch and a type-specific section whose getters and setters
 * read and write the shared protected fields. Picking a Team Server project or pressing Connect
 * runs RetrieveBranches, which refills branches, selectedBranch and isTrunkEmpty inside a progress
 * dialog; the validators then read those fields. Changing the type or the address clears that
 * state, so branches from an earlier source are not validated against a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl {

    /// <summary>
    /// Subclasses must supply AvailableTypes and may override CollectLocalProjectControls,
    /// SetProjectType, AfterRetrieveBranchesStep and SetBranch to extend the shared flow.
    /// </summary>
    public abstract class ProjectTypeSelectorForm : DefaultFormSpec {
        [NotNull]
        private readonly ISprintrConnectorUI sprintrConnectorUI;

        [NotNull]
        protected readonly ISignInManager signInManager;

        [NotNull]
        private readonly IDialogs dialogs;

        [NotNull]
        protected readonly IBranchLineManager branchLineManager;

        [NotNull]
        private readonly ILocalCheckoutFactory localCheckoutFactory;

        [NotNull]
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;

        [NotNull]
        private readonly IOfflineFirstExperience offlineFirstExperience;

        [NotNull]
        protected IVersionControlConnector VersionControlConnector {
            get;
        }

        [NotNull]
        protected ICollaborationProvider CollaborationProvider {
            get;
        }

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set by the remote emptiness check at the end of branch retrieval and reset by
        /// ClearBranches; it drives both the warning labels and the validation errors.
        /// </summary>
        protected bool isTrunkEmpty;
        /// <summary>
        /// Used only for the private server type; GetRepository adds a trailing slash when building
        /// the repository from it.
        /// </summary>
        protected string repositoryAddress;
        protected VersionControlType versionControlType;
        protected ISprintrProject sprintrProject;
        protected IRevLine selectedBranch;
        /// <summary>
        /// After a retrieval the trunk comes first, followed by the connector's branches; an empty
        /// list means no retrieval succeeded since the last clear.
        /// </summary>
        protected readonly List<BranchLineInfo> branches;
        /// <summary>
        /// Starts as a success with empty info, so IsCollaborationBranch can run before any
        /// retrieval, or when offline-first mode skips it.
        /// </summary>
        protected Result<CollaborationProjectInfo> collaborationProjectInfoResult;

        protected ProjectTypeSelectorForm(
            [NotNull] ISprintrConnectorUI sprintrConnectorUI,
            [NotNull] ISignInManager signInManager,
            [NotNull] IDialogs dialogs,
            [NotNull] IVersionControlConnector versionControlConnector,
            [NotNull] ILocalCheckoutFactory localCheckoutFactory,
            [NotNull] ICollaborationProvider collaborationProvider,
            [NotNull] IOfflineFirstExperience offlineFirstExperience,
            [NotNull] IRemoteRepositoryFactory remoteRepositoryFactory,
            [NotNull] IBranchLineManager branchLineManager) {
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.signInManager = signInManager;
            this.dialogs = dialogs;
            this.localCheckoutFactory = localCheckoutFactory;
            this.offlineFirstExperience = offlineFirstExperience;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.branchLineManager = branchLineManager;
            VersionControlConnector = versionControlConnector;
            CollaborationProvider = collaborationProvider;

            branches = new List<BranchLineInfo>();
            repositoryAddress = string.Empty;
            collaborationProjectInfoResult = Result.Success(CollaborationProjectInfo.Empty);
        }

        public override void OnLoad() {
            // A stored type that this form does not offer falls back to the first offered type;
            // First throws if AvailableTypes is empty.
            if (!AvailableTypes.Contains(versionControlType)) {
                versionControlType = AvailableTypes.First();
            }

            if (!offlineFirstExperience.Enabled) {
                // When offline-first mode is on, this is skipped and the result stays the initial
                // empty success.
                Zenranix.Modeler.UIFramework.Progress.ProgressUtil.Do("Retrieving project information...", UpdateCollaborationStatus);
            }

            base.OnLoad();
        }

        protected IGroup CollectBaseControls(IGroup grp, IUIFrameworkForm uiForm) {
            var appGroup = grp.AddGroupBox("Where is your App stored?");
        
            // With a single available type no chooser is shown; a change made through the radio
            // buttons goes through SetProjectType, which clears earlier state.
            if (AvailableTypes.Count() > 1) {
                appGroup.AddRadioButtons<VersionControlType>("Version Control Type", AvailableTypes, EnumUtil.GetCaption, false, null).ShowLabel(false).Get(() => versionControlType).Set(v => SetProjectType(v, uiForm));
            }
            
            // The section is built for whatever type is current at build time; any enum value
            // without a case here throws.
            switch (versionControlType) {
                case VersionControlType.TeamServer:
                    CollectTeamServerControls(appGroup);
                    break;
                case VersionControlType.PrivateServer:
                    CollectPrivateServerControls(appGroup);
                    break;
                case VersionControlType.None:
                    CollectLocalProjectControls(appGroup, uiForm);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return appGroup;
        }

        protected abstract IEnumerable<VersionControlType> AvailableTypes { get; }

        /// <summary>
        /// Empty by default, so a subclass that offers VersionControlType.None must override this
        /// to show anything.
        /// </summary>
        protected virtual void CollectLocalProjectControls([NotNull] IGroup appGroup, IUIFrameworkForm uiForm) {
        }

        /// <summary>
        /// Resets the project, the address and all branch state before storing the new type, so no
        /// earlier connection carries over.
        /// </summary>
        protected virtual void SetProjectType(VersionControlType _versionControlType, IUIFrameworkForm form) {
            sprintrProject = null;
            repositoryAddress = string.Empty;
            ClearBranches();

            versionControlType = _versionControlType;
        }

        private void CollectTeamServerControls(IGroup appGroup) {
            // The button caption reflects sign-in state when the controls are built; choosing a
            // project calls SetSprintrProject, which connects at once.
            appGroup.AddChoiceControl("Team Server App", sprintrConnectorUI.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>(
                signInManager.IsUserSignedIn ? "Refresh" : "Sign in",
                RefreshProjects)).Get(() => sprintrProject).Set(SetSprintrProject).Validate(ValidateTeamServerApp);
            // Only the first matching note appears: not signed in, then no projects, then an
            // uninitialized trunk.
            if (!signInManager.IsUserSignedIn) {
                appGroup.AddLabel("Please sign in to view your Team Server Apps.").IndentControlMargin();
            }
            else if (sprintrConnectorUI.Projects.Count == 0) {
                appGroup.AddLabel(
                    "It appears that you do not have any Team Server Apps." + Environment.NewLine + Environment.NewLine +
                    "You can open a local App and upload it to the Team Server, create a new Team Server App, or join an existing one on the online Zenranix Platform."
                ).IndentControlMargin();
            }
            else if (isTrunkEmpty) {
                appGroup.AddLabel("The Team Server App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the Team Server by using the menu item 'Version Control > Upload to Version Control Server'.").IndentControlMargin();
            }
        }

        private void RefreshProjects() {
            // A failed or cancelled sign-in aborts; otherwise both steps run as one progress
            // process, reloading the project list before the collaboration info.
            if (!signInManager.SignIn()) {
                return;
            }

            var process = new Process("Refresh projects", false);
            process.AddStep("Refresh list of projects", false, _ => sprintrConnectorUI.RefreshProjects());
            process.AddStep("Refresh project information", false, _ => UpdateCollaborationStatus());
            Zenranix.Modeler.UIFramework.Progress.ProgressUtil.Run(process);
        }

        /// <summary>
        /// Checks run in order and null means valid; for example, a chosen project with an empty
        /// trunk reports "not initialized" even though branches holds the trunk.
        /// </summary>
        private Validation ValidateTeamServerApp() {
            if (sprintrProject == null) {
                return Validation.LegacyFromString(ValidationType.Error, "Please select a Team Server App.");
            }
            
            if (isTrunkEmpty) {
                return Validation.LegacyFromString(ValidationType.Error, "The selected Team Server App is not initialized.");
            }

            if (!branches.Any()) {
                return Validation.LegacyFromString(ValidationType.Error, "Failed to retrieve branches for the selected Team Server App.");
            }
            
            if (selectedBranch == null) {
                return Validation.LegacyFromString(ValidationType.Error, "Please select a branch for the Team Server App.");
            }

            return null;
        }

        private void CollectPrivateServerControls(IGroup appGroup) {
            // Typing an address clears the branches through SetRepositoryAddress, so validation
            // fails until Connect is pressed again.
            appGroup.AddTextBoxAndButton("App repository address", "Connect", Connect).Get(() => repositoryAddress).Set(SetRepositoryAddress).Focused().Validate(ValidateAppRepositoryAddress);
            if (isTrunkEmpty) {
                appGroup.AddLabel("The App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the version control server by using the menu item 'Version Control > Upload to Version Control Server'.").IndentControlMargin();
            }
        }

        /// <summary>
        /// Unlike the Team Server check, an empty branch list is reported first, so an address that
        /// could not be reached or parsed shows as invalid.
        /// </summary>
        private Validation ValidateAppRepositoryAddress() {
            if (!branches.Any()) {
                return Validation.LegacyFromString(ValidationType.Error, "Please enter a valid App repository address.");
            }
            
            if (isTrunkEmpty) {
                return Validation.LegacyFromString(ValidationType.Error, "The specified App repository is not initialized.");
            }

            if (selectedBranch == null) {
                return Validation.LegacyFromString(ValidationType.Error, "Please select a branch for the App.");
            }

            return null;
        }

        public void SetSprintrProject(ISprintrProject _sprintrProject) {
            sprintrProject = _sprintrProject;
            // Passing null clears the branches, and because GetRepository then returns null,
            // Connect shows the error dialog with empty details.
            Connect();
        }

        private void SetRepositoryAddress(string address) {
            repositoryAddress = address;
            ClearBranches();
        }

        protected internal void UpdateCollaborationStatus() {
            // Replaces the previous result entirely; IsCollaborationBranch reads whatever was
            // stored last.
            collaborationProjectInfoResult = CollaborationProvider.RetrieveProjectInfo();
        }

        private void Connect() {
            // The dialog appears whenever the list stays empty, including when no repository could
            // be built, in which case the exception is null and the details are empty.
            var exception = RetrieveBranches();
            if (!branches.Any()) {
                dialogs.Error("Failed to connect to the specified repository.", exception?.ToString() ?? string.Empty);
            }
        }

        /// <summary>
        /// Returns the VersionControlException wrapped by the progress dialog, or null on success
        /// or when there is no repository; other exceptions propagate to the caller.
        /// </summary>
        protected Exception RetrieveBranches() {
            ClearBranches();
            var repository = GetRepository();
            if (repository == null) {
                return null;
            }

            try {
                // Both steps share one progress run, so an exception from either arrives wrapped
                // in a ProgressException.
                Zenranix.Modeler.UIFramework.Progress.ProgressUtil.Do("Retrieving development lines...", () => {
                    RetrieveBranchesStep(repository);
                    AfterRetrieveBranchesStep(repository);
                });
            }
            catch(ProgressException e) when (e.InnerException is VersionControlException ex) {
                logger.DebugException(string.Format("Failed to retrieve branches for repository {0}", repository), ex);
                return e.InnerException;
            }

            return null;
        }
        
        private void RetrieveBranchesStep(IRemoteRepository repository) {
            // The main line is requested for Svn whichever server type is selected.
            var trunk = branchLineManager.GetMainLine(Zenranix.Modeler.Core.VersionControl.VersionControlSystem.Svn);
            var branchInfos = VersionControlConnector.GetBranches(repository);

            // DateTime.MinValue stands in for the trunk's last-modified time; the connector's
            // entries follow in the order it returns them.
            branches.Add(new BranchLineInfo(trunk, DateTime.MinValue));
            branches.AddRange(branchInfos.Select(info => new BranchLineInfo(info.revLine, info.lastModified)));
        
            // Going through the virtual SetBranch lets subclasses react to the default trunk
            // selection.
            SetBranch(trunk);

            isTrunkEmpty = VersionControlConnector.IsRemoteDirectoryEmpty(repository, trunk);
        }
        
        /// <summary>
        /// Runs inside the same progress dialog after branches, the selected branch and
        /// isTrunkEmpty are set.
        /// </summary>
        protected virtual void AfterRetrieveBranchesStep(IRemoteRepository repository) {
        }

        protected bool IsCollaborationBranch(IRevLine revLine) {
            // False when no project is selected or info retrieval failed; otherwise the match is
            // by project ID and the branch's full name.
            return sprintrProject != null && collaborationProjectInfoResult.Successful && collaborationProjectInfoResult.Value.ContainsBranch(sprintrProject.ProjectID, revLine.FullName);
        }

        /// <summary>
        /// Resets the list, the selection and the trunk flag together so the validators never see
        /// them out of step.
        /// </summary>
        private void ClearBranches() {
            branches.Clear();
            selectedBranch = null;
            isTrunkEmpty = false;
        }

        protected IRemoteRepository GetRepository() {
            switch (versionControlType) {
                case VersionControlType.TeamServer:
                    // With no project selected, null is returned, and RetrieveBranches treats that
                    // as nothing to retrieve.
                    return sprintrProject != null ? remoteRepositoryFactory.Create(sprintrProject) : null;

                case VersionControlType.PrivateServer:
                    try {
                        var path = repositoryAddress;
                        // An address ending in "/app" becomes ".../app/"; one that already ends in
                        // a slash is used unchanged.
                        if (!path.EndsWith("/")) {
                            path += "/";
                        }
                        return remoteRepositoryFactory.Create(path, Zenranix.Modeler.Core.VersionControl.VersionControlSystem.Svn);
                    }
                    catch (UriFormatException) {
                        return null;
                    }

                default:
                    // Any other type, including None, throws, so retrieval is meaningful only from
                    // the two server sections.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The base version only stores the selection; overrides can add behaviour, and are called
        /// from RetrieveBranchesStep while the progress dialog is open.
        /// </summary>
        protected virtual void SetBranch(IRevLine newBranch) {
            selectedBranch = newBranch;
        }
    }
}
