/*
 * Builds the tab parts for the open and download dialogs from injected services. Each server tab
 * gets its own disk-location part chosen by DiskLocationOption. OpenExisting looks up known
 * working copies and falls back to picking a directory, while DownloadNew asks for a new
 * directory. The local tab needs no services. Each call returns new instances, so dialogs share
 * state only through the injected services.
 */
using System;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    [Service]
    internal class OpenAppFormTabsFactory : IOpenAppFormTabsFactory
    {
        /// <summary>
        /// These services are stored only to be passed into the tab parts. The team-server tab
        /// receives more of them than the private-server tab, including the Sprintr UI, sign-in,
        /// collaboration and market-restriction services.
        /// </summary>
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly ISignInManager signInManager;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IDialogs dialogs;
        private readonly IBranchLineManager branchLineManager;
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        private readonly IVersionControlManager versionControlManager;
        private readonly ILogManager logManager;
        /// <summary>
        /// The known-projects retriever and the directory-part factory are used only for the
        /// disk-location parts.
        /// </summary>
        private readonly IKnownProjectsRetriever knownProjectsRetriever;
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private readonly IMarketRestrictions marketRestrictions;

        public OpenAppFormTabsFactory(ISprintrConnectorUI sprintrConnectorUI, ISignInManager signInManager, ICollaborationProvider collaborationProvider, IDialogs dialogs, IBranchLineManager branchLineManager, IRemoteRepositoryFactory remoteRepositoryFactory, IVersionControlManager versionControlManager, ILogManager logManager, IKnownProjectsRetriever knownProjectsRetriever, IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, IMarketRestrictions marketRestrictions)
        {
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.signInManager = signInManager;
            this.collaborationProvider = collaborationProvider;
            this.dialogs = dialogs;
            this.branchLineManager = branchLineManager;
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            this.versionControlManager = versionControlManager;
            this.logManager = logManager;
            this.knownProjectsRetriever = knownProjectsRetriever;
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            this.marketRestrictions = marketRestrictions;
        }

        public TeamServerFormPart CreateTeamServerTab(DiskLocationOption diskLocationOption)
        {
            // A separate disk part is created for each call, so two tabs never share directory or
            // working-copy selection state.
            return new TeamServerFormPart(
                sprintrConnectorUI,
                signInManager,
                collaborationProvider,
                dialogs,
                branchLineManager,
                remoteRepositoryFactory,
                versionControlManager,
                logManager,
                marketRestrictions,
                CreateDiskLocationFormPart(diskLocationOption));
        }

        public PrivateServerFormPart CreatePrivateServerTab(DiskLocationOption diskLocationOption)
        {
            // Receives none of the Sprintr, sign-in, collaboration or market-restriction services.
            return new PrivateServerFormPart(
                dialogs,
                branchLineManager,
                remoteRepositoryFactory,
                versionControlManager,
                logManager,
                CreateDiskLocationFormPart(diskLocationOption));
        }

        public LocalAppFormPart CreateLocalAppTab()
        {
            // Needs no dependencies; it keeps only the chosen file path.
            return new LocalAppFormPart();
        }

        /// <summary>
        /// Called once per server tab, mapping OpenExisting to OpenExistingAppFormPart and
        /// DownloadNew to DownloadNewAppFormPart.
        /// </summary>
        private IDiskLocationFormPart CreateDiskLocationFormPart(DiskLocationOption diskLocationOption)
        {
            switch (diskLocationOption)
            {
                case DiskLocationOption.OpenExisting:
                    return new OpenExistingAppFormPart(knownProjectsRetriever, projectDirectoryFormPartFactory);

                case DiskLocationOption.DownloadNew:
                    return new DownloadNewAppFormPart(projectDirectoryFormPartFactory);

                default:
                    // Any other value, including an undefined cast integer, throws and reports the
                    // offending value.
                    throw new ArgumentOutOfRangeException(nameof(diskLocationOption), diskLocationOption, "Unsupported disk location form part");
            }
        }
    }
}
