/*
 * Creates the open-app dialog. The factory receives every service OpenProjectForm needs through
 * its constructor and passes them unchanged to each new form. No state is kept besides those
 * references, so every dialog starts from the form's own defaults: TeamServer selected, no branch,
 * no chosen project file, and an empty working-copy list.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    using Main;
    using Sprintr;
    using UserManagement;
    using Utility;
    using VersionControl;
    using VersionControl.Branches;

    [Service]
    class OpenProjectFormFactory : IOpenProjectFormFactory
    {
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private readonly IDialogs dialogs;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly ISignInManager signInManager;
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IFileSystem fileSystem;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly Collaboration.ICollaborationProvider collaborationProvider;
        private readonly IOfflineFirstExperience offlineFirstExperience;
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        private readonly IBranchLineManager branchLineManager;

        /// <summary>
        /// Only stores its arguments. Their order differs from the form constructor's, so Create
        /// maps each one explicitly to the matching parameter.
        /// </summary>
        public OpenProjectFormFactory(IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager, 
            ISprintrConnectorUI sprintrConnectorUI, ISignInManager signInManager, IVersionControlConnector versionControlConnector, IFileSystem fileSystem, 
            ILocalCheckoutFactory localCheckoutFactory, Collaboration.ICollaborationProvider collaborationProvider, IOfflineFirstExperience offlineFirstExperience, IRemoteRepositoryFactory remoteRepositoryFactory, IBranchLineManager branchLineManager)
        {
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            this.dialogs = dialogs;
            this.modelerSettingsManager = modelerSettingsManager;
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.signInManager = signInManager;
            this.versionControlConnector = versionControlConnector;
            this.fileSystem = fileSystem;
            this.localCheckoutFactory = localCheckoutFactory;
            this.collaborationProvider = collaborationProvider;
            this.offlineFirstExperience = offlineFirstExperience;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.branchLineManager = branchLineManager;
        }

        /// <summary>
        /// Each call builds an independent form with its own lazily read working-copy list, so a
        /// dialog opened later reads the settings' known project paths as they are then.
        /// </summary>
        public OpenProjectForm Create()
        {
            return new OpenProjectForm(signInManager, projectDirectoryFormPartFactory, modelerSettingsManager, versionControlConnector, fileSystem, 
                sprintrConnectorUI, localCheckoutFactory, dialogs, collaborationProvider, offlineFirstExperience, remoteRepositoryFactory, branchLineManager);
        }
    }
}
