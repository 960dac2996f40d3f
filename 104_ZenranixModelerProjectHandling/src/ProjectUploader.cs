/*
 * Uploads a local app to a Git server in three steps that each stop the upload on the first error.
 * The steps are making the project directory versioned against the target repository, committing
 * its contents, and pushing. When the upload info describes a new Sprintr app, the app is created
 * first if the info does not already hold one, and its Team Server location replaces the target
 * repository. The result of every step, and any thrown exception, is returned as a Result.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
    /// <summary>
    /// Puts an app on the version control server: a new Team Server app is the one the portal already created for
    /// it, or else created now (and added to the user's apps); the app's folder is put under Git with the app's
    /// repository as its remote, and its first commit is pushed there.
    /// </summary>
    [Service]
    internal class ProjectUploader : IProjectUploader
    {
        private readonly ISprintrProjectCreator sprintrProjectCreator;
        private readonly IVersionControlManager versionControlManager;
        private readonly IRevisionMetadataManager revisionMetadataManager;

        public ProjectUploader(ISprintrProjectCreator sprintrProjectCreator, IVersionControlManager versionControlManager, IRevisionMetadataManager revisionMetadataManager)
        {
            this.sprintrProjectCreator = sprintrProjectCreator;
            this.versionControlManager = versionControlManager;
            this.revisionMetadataManager = revisionMetadataManager;
        }

        /// <summary>
        /// The new and existing app entry points share one path; what differs is decided only by
        /// the runtime type of the upload info.
        /// </summary>
        public Result UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo) => Upload(project, uploadProjectInfo);

        public Result UploadExistingProject(IProject project, UploadProjectInfo uploadProjectInfo) => Upload(project, uploadProjectInfo);

        private Result Upload(IProject project, UploadProjectInfo uploadProjectInfo)
        {
            try
            {
                // Git is always used, whichever repository type the app had before.
                var git = versionControlManager.GetVersionControlSystem(Sprintr.Api.RepositoryType.Git).Value;
                var repository = uploadProjectInfo.TargetRepository;
                if (uploadProjectInfo is CreateNewSprintrProjectInfo newApp)
                {
                    // The ??= creates the app only when the info holds none, and it stores the
                    // created app on the info object, so a second upload with the same info reuses
                    // that app.
                    newApp.SprintrProject ??= sprintrProjectCreator.CreateSprintrProject(newApp.ProjectName, newApp.Metadata);
                    repository = git.CreateRemoteRepositoryDescriptor(newApp.SprintrProject.TeamServerLocation);
                }
                // The target counts as empty for every new Sprintr app, and for a private server
                // only when HasEmptyRepo is true; every other target is treated as having history.
                var isEmpty = uploadProjectInfo is CreateNewSprintrProjectInfo || uploadProjectInfo is PrivateServerProjectInfo { HasEmptyRepo: true };
                // Without a target branch the main branch name reported by Git is used.
                var branch = uploadProjectInfo.TargetBranch?.Name ?? git.GetMainBranch().Name;
                var made = versionControlManager.GetOperation<IMakeProjectDirectoryVersionedOperation>(git)
                    .Execute(new MakeDirectoryVersionedRequest(repository, branch, project.ProjectDir, isEmpty));
                // Returning here means nothing is committed or pushed when the directory could not
                // be made versioned.
                if (made.IsError)
                    return Result.Failure("{0}", made.ErrorValue.ErrorMessage);
                var metadata = revisionMetadataManager.GetMetadataForProject(project);
                // Without a commit message one is built from the project name; for a project named
                // Shop the message is "Upload of Shop".
                var committed = versionControlManager.GetOperation<ICommitOperation>(project.ProjectDir)
                    .Execute(new CommitRequest(project.ProjectDir, uploadProjectInfo.CommitMessage ?? "Upload of " + uploadProjectInfo.ProjectName, metadata), true);
                if (committed.IsError)
                    return Result.Failure("{0}", committed.ErrorValue.ErrorMessage);
                var pushed = versionControlManager.GetOperation<IPushChangesOperation>(project.ProjectDir).Execute(project.ProjectDir);
                return pushed.IsError ? Result.Failure("{0}", pushed.ErrorValue.ErrorMessage) : Result.Success();
            }
            catch (Exception e)
            {
                // Any exception from the steps above, including the creation of the app, is turned
                // into a failed Result instead of being thrown to the caller.
                return Result.Failure(e);
            }
        }
    }
}
