/*
 * Opens a branch manager dialog for an optional project and returns the remote repository and
 * branch line the user picked for checkout, or none if the dialog gives no choice.
 * OpenBranchManager first demands sign-in for Sprintr projects. It then sends projects whose
 * versioning info reports a Git system to a presenter-backed Git form, and everything else,
 * including the no-project case, to the Subversion form. The injected services are only passed
 * into the form or presenter built on each call, so no dialog state survives between calls.
 */
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.VersionControl.View;
using Zenranix.Modeler.VersionControl.View.Branches.Git;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// Registered as a service; each call to OpenBranchManager builds a fresh form, so this object
    /// holds only its dependencies.
    /// </summary>
    [Service]
    class BranchManagerUI : IBranchManagerUI
    {
        /// <summary>
        /// These fields are never reassigned; they exist only to be handed on to BranchManagerForm
        /// or GitBranchManagerPresenter, and each form takes its own subset.
        /// </summary>
        private readonly ISignInManager signInManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IDialogs dialogs;
        private readonly Svn.ISvnConnector svnConnector;
        private readonly IVersionControlManager versionControlManager;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly IProgressDialog progressDialog;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IVersionControlForms versionControlForms;
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        private readonly IBranchLineManager branchLineManager;
        private readonly ILogManager logManager;
        private readonly IBranchDeletionApprover branchDeletionApprover;
        private readonly IProjectManager projectManager;
        private readonly IVersionControlErrorManager versionControlErrorManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IOptionProvider optionProvider;

        public BranchManagerUI(
            ISignInManager signInManager,
            ISprintrConnector sprintrConnector,
            IModelerSettingsManager modelerSettingsManager,
            IDialogs dialogs,
            Svn.ISvnConnector svnConnector,
            IVersionControlManager versionControlManager,
            ILocalCheckoutFactory localCheckoutFactory,
            ISprintrConnectorUI sprintrConnectorUI,
            IProgressDialog progressDialog,
            ICollaborationProvider collaborationProvider,
            IHelpPageOpener helpPageOpener,
            IVersionControlForms versionControlForms,
            IRemoteRepositoryFactory remoteRepositoryFactory,
            IBranchLineManager branchLineManager,
            ILogManager logManager,
            IBranchDeletionApprover branchDeletionApprover,
            IProjectManager projectManager,
            IVersionControlErrorManager versionControlErrorManager,
            IMarketRestrictions marketRestrictions,
            IOptionProvider optionProvider)
        {
            this.signInManager = signInManager;
            this.sprintrConnector = sprintrConnector;
            this.modelerSettingsManager = modelerSettingsManager;
            this.dialogs = dialogs;
            this.svnConnector = svnConnector;
            this.versionControlManager = versionControlManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.progressDialog = progressDialog;
            this.collaborationProvider = collaborationProvider;
            this.helpPageOpener = helpPageOpener;
            this.versionControlForms = versionControlForms;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.branchLineManager = branchLineManager;
            this.logManager = logManager;
            this.branchDeletionApprover = branchDeletionApprover;
            this.projectManager = projectManager;
            this.versionControlErrorManager = versionControlErrorManager;
            this.marketRestrictions = marketRestrictions;
            this.optionProvider = optionProvider;
        }

        /// <summary>
        /// Returns None when sign-in is refused, when the Git presenter fails to load branches, or
        /// when the chosen dialog yields no repository/branch pair.
        /// </summary>
        public Option<(IRemoteRepository Repository, IRevLine Branch)> OpenBranchManager(Option<IProject> projectOption)
        {
            // Sign-in is checked before anything else so a Sprintr project never reaches a dialog
            // unauthenticated; with no project the file path is null and the IsSprintrProject
            // result decides.
            if (sprintrConnector.IsSprintrProject(projectOption.ValueOrDefault()?.FilePath) && !signInManager.SignIn())
                return Option.None;

            // Git routing needs an actual project, because its versioning info is looked up by
            // file path; without a project this check is skipped entirely.
            if (projectOption.TryGetValue(out var project)
                && versionControlManager.GetProjectVersioningInfo(project.FilePath).VersionControlSystem is IGitVersionControlSystem)
                return OpenGitBranchManager(project);

            // ValueOrDefault yields null when no project is given, which the Subversion form
            // accepts (its parameter is marked CanBeNull).
            return OpenSubversionBranchManager(projectOption.ValueOrDefault());
        }

        private Option<(IRemoteRepository remoteRepository, IRevLine branch)> OpenSubversionBranchManager([CanBeNull] IProject project)
        {
            // The Subversion form takes its dependencies directly and, unlike the Git path, has no
            // separate initialization step before it is shown.
            var form = new BranchManagerForm(
                sprintrConnectorUI,
                signInManager,
                dialogs,
                svnConnector,
                versionControlManager,
                localCheckoutFactory,
                modelerSettingsManager,
                sprintrConnector,
                progressDialog,
                project,
                collaborationProvider,
                helpPageOpener,
                versionControlForms,
                remoteRepositoryFactory,
                branchLineManager,
                branchDeletionApprover,
                projectManager,
                versionControlErrorManager,
                marketRestrictions);

            // ShowDialog blocks until the form closes; the result is then read back from the
            // form's properties.
            DialogUtils.ShowDialog(form);

            // Both values must be set for a usable checkout target; either one being null, for
            // example on cancel, is reported as None.
            if (form.Repository == null || form.BranchToCheckout == null)
                return Option.None;

            return Option.Some((form.Repository, form.BranchToCheckout));
        }

        /// <summary>
        /// The project must be non-null here; the caller only reaches this after TryGetValue has
        /// succeeded.
        /// </summary>
        private Option<(IRemoteRepository remoteRepository, IRevLine branch)> OpenGitBranchManager([NotNull] IProject project)
        {
            var branchManagerPresenter = new GitBranchManagerPresenter(
                project,
                localCheckoutFactory, 
                branchLineManager,
                versionControlManager,
                logManager,
                dialogs,
                progressDialog,
                branchDeletionApprover,
                sprintrConnector,
                marketRestrictions,
                modelerSettingsManager,
                optionProvider);

            // Branches are loaded before any window opens, so a loading failure shows an error
            // instead of an empty branch manager.
            var initializationResult = branchManagerPresenter.Initialize();
            if (initializationResult.Failed)
            {
                // The error dialog combines a fixed resource message with the failure's own
                // ErrorMessage.
                dialogs.Error(View.Properties.Resources.BranchManagerFormFailedToRetrieveBranches, initializationResult.ErrorMessage);
                return Option.None;
            }
            
            var branchManager = new GitBranchManagerForm(branchManagerPresenter);
            // The Git form returns its own Option result, so it is passed straight back with no
            // null checks like the Subversion path.
            return branchManager.ShowDialog();
        }
    }
}
