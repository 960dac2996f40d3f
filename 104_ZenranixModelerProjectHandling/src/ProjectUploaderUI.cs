using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
    /// <summary>
    /// Uploads apps to the version control server: a new app is created on the portal, which names its
    /// repository; the app's folder is put under Git with that repository as its remote, and its first
    /// commit is pushed there.
    /// </summary>
    [Service]
    public class ProjectUploaderUI : IProjectUploaderUI
    {
        private const string TeamServerUnavailable = "The app was not uploaded to the version control server.";

        private readonly ISignInManager signInManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IDialogs dialogs;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IVersionControlManager versionControlManager;
        private readonly IRevisionMetadataManager revisionMetadataManager;

        public ProjectUploaderUI(ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, IDialogs dialogs,
            ISprintrConnector sprintrConnector, IVersionControlManager versionControlManager, IRevisionMetadataManager revisionMetadataManager)
        {
            this.signInManager = signInManager;
            this.onlineServicesManager = onlineServicesManager;
            this.dialogs = dialogs;
            this.sprintrConnector = sprintrConnector;
            this.versionControlManager = versionControlManager;
            this.revisionMetadataManager = revisionMetadataManager;
        }

        public bool UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo)
        {
            try
            {
                var git = versionControlManager.GetVersionControlSystem(Sprintr.Api.RepositoryType.Git).Value;
                var repository = uploadProjectInfo.TargetRepository;
                if (uploadProjectInfo is CreateNewSprintrProjectInfo newApp)
                {
                    newApp.SprintrProject = sprintrConnector.CreateProject(newApp.ProjectName, string.Empty, newApp.Metadata);
                    repository = git.CreateRemoteRepositoryDescriptor(newApp.SprintrProject.TeamServerLocation);
                }
                var isEmpty = uploadProjectInfo is CreateNewSprintrProjectInfo || uploadProjectInfo is PrivateServerProjectInfo { HasEmptyRepo: true };
                var branch = uploadProjectInfo.TargetBranch?.Name ?? git.GetMainBranch().Name;
                var made = versionControlManager.GetOperation<IMakeProjectDirectoryVersionedOperation>(git)
                    .Execute(new MakeDirectoryVersionedRequest(repository, branch, project.ProjectDir, isEmpty));
                if (made.IsError)
                    return Failed(uploadProjectInfo, made.ErrorValue.ErrorMessage);
                var metadata = revisionMetadataManager.GetMetadataForProject(project);
                var committed = versionControlManager.GetOperation<ICommitOperation>(project.ProjectDir)
                    .Execute(new CommitRequest(project.ProjectDir, uploadProjectInfo.CommitMessage ?? "Upload of " + uploadProjectInfo.ProjectName, metadata), true);
                if (committed.IsError)
                    return Failed(uploadProjectInfo, committed.ErrorValue.ErrorMessage);
                var pushed = versionControlManager.GetOperation<IPushChangesOperation>(project.ProjectDir).Execute(project.ProjectDir);
                return pushed.IsError ? Failed(uploadProjectInfo, pushed.ErrorValue.ErrorMessage) : true;
            }
            catch (Exception e)
            {
                return Failed(uploadProjectInfo, e.Message);
            }
        }

        private bool Failed(UploadProjectInfo uploadProjectInfo, string details)
        {
            dialogs.Warning(TeamServerUnavailable, uploadProjectInfo.ProjectName + ": " + details);
            return false;
        }

        /// <summary>
        /// Stops quietly when sign-in is refused; an app already under version control is reported
        /// as such and left alone.
        /// </summary>
        public void UploadAndOpenExistingProject(IProject project)
        {
            if (!signInManager.SignIn())
                return;
            if (onlineServicesManager.IsVersionControlled(project))
            {
                dialogs.Info("This app is already under version control.");
                return;
            }
            dialogs.Warning(TeamServerUnavailable, project.Name);
        }
    }
}
