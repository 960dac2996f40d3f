/*
 * Builds the dialog for downloading an app from a version control server, optionally pre-filled
 * with a remote repository and branch. CheckoutProjectFormFactory holds the injected services and
 * passes them, together with the optional pair, to each new CheckoutProjectForm. The form reuses
 * OpenProjectForm's server and branch selection but drops the local-file choice. It also always
 * asks for a new download directory instead of offering working copies already on disk. When a
 * pair is given, the form's constructor settles the server type, calling RetrieveBranches for
 * private servers, and selects the branch before the dialog is shown.
 */
using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.ProjectHandling.Checkout
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Collaboration;
    using Zenranix.Modeler.Main;
    using Zenranix.Modeler.ProjectHandling.Openers;
    using Zenranix.Modeler.Sprintr;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl;
    using Zenranix.Modeler.VersionControl.Branches;
    using Zenranix.Modeler.VersionControl.Extensions;
    using UIFramework;

    interface ICheckoutProjectFormFactory
    {
        /// <summary>
        /// An empty option yields a form with nothing pre-selected. A value pre-selects that
        /// repository's Sprintr project or private-server address, and then the given branch.
        /// </summary>
        CheckoutProjectForm Create(Option<(IRemoteRepository repository, IRevLine branch)> checkoutOption);
    }

    [Service]
    class CheckoutProjectFormFactory : ICheckoutProjectFormFactory
    {
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly ISignInManager signInManager;
        private readonly IDialogs dialogs;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IFileSystem fileSystem;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IOfflineFirstExperience offlineFirstExperience;
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        private readonly IBranchLineManager branchLineManager;

        public CheckoutProjectFormFactory(IVersionControlConnector versionControlConnector,
            IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, ISprintrConnectorUI sprintrConnectorUI, ISignInManager signInManager,
            IDialogs dialogs, ILocalCheckoutFactory localCheckoutFactory, IModelerSettingsManager modelerSettingsManager, IFileSystem fileSystem,
            ICollaborationProvider collaborationProvider, IOfflineFirstExperience offlineFirstExperience, IRemoteRepositoryFactory remoteRepositoryFactory, IBranchLineManager branchLineManager)
        {
            this.versionControlConnector = versionControlConnector;
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.signInManager = signInManager;
            this.dialogs = dialogs;
            this.localCheckoutFactory = localCheckoutFactory;
            this.modelerSettingsManager = modelerSettingsManager;
            this.fileSystem = fileSystem;
            this.collaborationProvider = collaborationProvider;
            this.offlineFirstExperience = offlineFirstExperience;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.branchLineManager = branchLineManager;
        }

        /// <summary>
        /// Each call returns a new form, so selections and fetched branches from one dialog do not
        /// carry over to the next. The factory only forwards its stored services plus the option.
        /// </summary>
        public CheckoutProjectForm Create(Option<(IRemoteRepository repository, IRevLine branch)> checkoutOption)
            => new CheckoutProjectForm(versionControlConnector,
                projectDirectoryFormPartFactory, sprintrConnectorUI,
                signInManager, dialogs, localCheckoutFactory, modelerSettingsManager, fileSystem, collaborationProvider, offlineFirstExperience, remoteRepositoryFactory, branchLineManager,
                checkoutOption);
    }

    /// <summary>
    /// Checkout-only variant of the open dialog. The disk location is always a new directory, and
    /// that directory part alone validates the choice on OK.
    /// </summary>
    class CheckoutProjectForm : OpenProjectForm
    {
        private readonly IDialogs dialogs;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOfflineFirstExperience offlineFirstExperience;

        public CheckoutProjectForm(IVersionControlConnector versionControlConnector,
            IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, ISprintrConnectorUI sprintrConnectorUI, ISignInManager signInManager,
            IDialogs dialogs, ILocalCheckoutFactory localCheckoutFactory, IModelerSettingsManager modelerSettingsManager, IFileSystem fileSystem,
            ICollaborationProvider collaborationProvider, IOfflineFirstExperience offlineFirstExperience, IRemoteRepositoryFactory remoteRepositoryFactory, IBranchLineManager branchLineManager,
            Option<(IRemoteRepository repository, IRevLine branch)> checkoutOption)
            : base(signInManager, projectDirectoryFormPartFactory, modelerSettingsManager, versionControlConnector, fileSystem, sprintrConnectorUI, localCheckoutFactory, dialogs, collaborationProvider, offlineFirstExperience, remoteRepositoryFactory, branchLineManager)
        {
            this.dialogs = dialogs;
            this.modelerSettingsManager = modelerSettingsManager;
            this.offlineFirstExperience = offlineFirstExperience;
            // Runs after the three fields above are assigned, because Initialize reads
            // modelerSettingsManager and dialogs. The base constructor has already set the default
            // TeamServer type and empty working-copy list.
            Initialize(checkoutOption);
        }

        /// <summary>
        /// A repository linked to a Sprintr project takes precedence. Otherwise it becomes a
        /// private server only when that setting is on. If neither applies, the type stays at the
        /// base default of TeamServer and the branch is still selected.
        /// </summary>
        private void Initialize(Option<(IRemoteRepository repository, IRevLine branch)> checkoutOption)
        {
            if (!checkoutOption.HasValue)
            {
                return;
            }

            var (githubRepository, checkoutBranch) = checkoutOption.Value;
            var sprintrProject = githubRepository.GetSprintrProject();

            if (sprintrProject.HasValue)
            {
                SetSprintrProject(sprintrProject.Value);
            }
            else if (modelerSettingsManager.Settings.EnablePrivateVersionControl)
            {
                // The type and address must be set before RetrieveBranches, which reports failure
                // by returning an exception rather than throwing it.
                versionControlType = VersionControlType.PrivateServer;
                repositoryAddress = githubRepository.GetRemoteUrl();
                var exception = RetrieveBranches();
                if (exception != null)
                {
                    // A failed fetch is only shown as information; construction carries on and the
                    // given branch is still selected.
                    dialogs.Info("Failed to retrieve the development lines.", exception.ToString());
                }
            }

            // Through the base SetBranch this also creates the directory part and suggests a name
            // of the form "<project>-<branch>".
            SetBranch(checkoutBranch);
        }

        public override string Title => "Download from Version Control Server";
        public override string HelpPageName => "download-from-version-control-dialog";

        /// <summary>
        /// Same order as the base list but without VersionControlType.None, so downloading never
        /// offers a local project file.
        /// </summary>
        protected override IEnumerable<VersionControlType> AvailableTypes
        {
            get
            {
                if (!offlineFirstExperience.Enabled)
                {
                    yield return VersionControlType.TeamServer;
                }
                if (modelerSettingsManager.Settings.EnablePrivateVersionControl)
                {
                    yield return VersionControlType.PrivateServer;
                }
            }
        }

        /// <summary>
        /// Ignores the base's count of known working copies and always shows the directory chooser.
        /// The base CollectControls calls this only once a branch is selected, and by then
        /// SetBranch has created the part.
        /// </summary>
        protected override void CollectDiskLocationControls(IGroup grp)
        {
            projectDirFormPart.CollectControls(grp);
        }

        /// <summary>
        /// Always returns a new part, never null, unlike the base, which returns null when matching
        /// working copies exist. The working-copy list is left as the base constructor set it.
        /// </summary>
        protected override ProjectDirectoryFormPart GetProjectDirectoryFormPart()
        {
            return projectDirectoryFormPartFactory.Create("");
        }

        /// <summary>
        /// Validation rests entirely on the directory part. The base's on-disk working-copy
        /// matching and base.OnOKPressed are not run.
        /// </summary>
        public override bool OnOKPressed()
        {
            return projectDirFormPart.BeforeCommit();
        }

        /// <summary>
        /// Sealing stops any subclass from overriding a method that the constructor reaches through
        /// Initialize, which would otherwise run before that subclass's own constructor.
        /// </summary>
        protected sealed override void SetBranch(IRevLine newBranch)
        {
            base.SetBranch(newBranch);
        }
    }
}
