/*
 * Restores a project either from its git working copy or from its latest backup, reporting
 * failures as version control errors labelled with the restore action. For version control,
 * RestoreFullProject checks the project directory is a repository and reads its status;
 * RestoreFromVersionControl then clears merge markers and the conflict cache before either
 * aborting a rebase or reverting all changes. The backup path runs only when the backup service
 * reports a last backup date.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.ProjectHandling.Backupers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.RestoreProject;

namespace Zenranix.Modeler.VersionControl.Git.RestoreProject
{
    [Service]
    internal class ProjectRestorer : IProjectRestorer
    {
        /// <summary>
        /// Context text passed to the AsResultOf calls here, so those errors name the restore
        /// action.
        /// </summary>
        private const string RESTORING_THE_APP = "restore the app";

        private IGitRepositoryService gitRepositoryService;
        private IGitSignatureProvider gitSignatureProvider;
        private IVersionControlManager versionControlManager;
        private IFileSystem fileSystem;
        private IMergeMarkerService mergeMarkerService;
        private IProjectBackupService projectBackupService;
        private IConflictCacheDirectoryService conflictCacheDirectoryService;
        
        public ProjectRestorer(IGitRepositoryService gitRepositoryService, IGitSignatureProvider gitSignatureProvider, IVersionControlManager versionControlManager, IFileSystem fileSystem, IMergeMarkerService mergeMarkerService, IProjectBackupService projectBackupService, IConflictCacheDirectoryService conflictCacheDirectoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
            this.gitSignatureProvider = gitSignatureProvider;
            this.versionControlManager = versionControlManager;
            this.fileSystem = fileSystem;
            this.mergeMarkerService = mergeMarkerService;
            this.projectBackupService = projectBackupService;
            this.conflictCacheDirectoryService = conflictCacheDirectoryService;
        }

        public Result<Nothing, VersionControlError> RestoreFullProject(string projectFilePath, ProjectRestoreSource restoringSource)
        {
            // The working directory is the directory of the project file, for example
            // /work/app/app.proj yields /work/app.
            Zenranix.Modeler.Utility.Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            var workingDirectory = Path.GetDirectoryName(projectFilePath);

            switch (restoringSource)
            {
                case ProjectRestoreSource.VersionControl:
                    // Both checks return early with their own error; only a readable status
                    // reaches the restore step, since the status chooses between rebase abort and
                    // revert.
                    var checkIsGitRepositoryResult = gitRepositoryService.IsGitRepository(workingDirectory);
                    if (checkIsGitRepositoryResult.IsError)
                    {
                        return checkIsGitRepositoryResult.ErrorValue.AsResultOf(RESTORING_THE_APP);
                    }

                    var statusResult = gitRepositoryService.GetRepositoryStatus(workingDirectory);
                    if (statusResult.IsError)
                    {
                        return statusResult.ErrorValue.AsResultOf(RESTORING_THE_APP);
                    }

                    return RestoreFromVersionControl(workingDirectory, statusResult.OkValue);

                case ProjectRestoreSource.Backup:
                    // A missing backup date is treated as no backup, so RestoreFromBackup is not
                    // attempted and a fixed error is returned instead.
                    var lastBackupDate = projectBackupService.GetLastBackupDate(projectFilePath);

                    if (lastBackupDate.HasValue)
                    {
                        return RestoreFromBackup(projectFilePath);
                    }
                    return new VersionControlError("Could not find the app backup").AsResultOf(RESTORING_THE_APP);
            }

            return new VersionControlError("Unknown restoring source " + restoringSource).AsResultOf(RESTORING_THE_APP);
        }

        private Result<Nothing, VersionControlError> RestoreFromBackup(string projectFilePath)
        {
            // Exceptions thrown by the backup service are caught and turned into an error result,
            // so callers always get a Result from this method.
            try
            {
                var projectRestoreResult = projectBackupService.RestoreProject(projectFilePath);
                if (projectRestoreResult.IsError)
                {
                    return new VersionControlError(projectRestoreResult.ErrorValue.ErrorMessage,
                                                           projectRestoreResult.ErrorValue.ErrorDetails).AsResultOf(RESTORING_THE_APP);
                }

                // The restore call has three outcomes here: an error keeps the service's message
                // and details, true means success, and false becomes a generic could-not-restore
                // error.
                if (projectRestoreResult.OkValue)
                {
                    return NewResult.Ok();
                }

                return new VersionControlError("Could not restore the app from the app backup").AsResultOf(RESTORING_THE_APP);

            }
            catch (Exception ex)
            {
                return new VersionControlError(ex).AsResultOf(RESTORING_THE_APP);
            }
        }

        private Result<Nothing, VersionControlError> RestoreFromVersionControl(string workingDirectory, GitRepositoryStatus gitRepositoryStatus)
        {
            // Merge markers and the conflict cache are cleared for both branches below, before the
            // working copy itself is touched.
            mergeMarkerService.Delete(workingDirectory);
            conflictCacheDirectoryService.CleanUp(workingDirectory);
            Result<Nothing, VersionControlError> result;

            // A repository in Conflict status is taken out of the rebase by aborting it; every
            // other status is handled by discarding local changes.
            if (gitRepositoryStatus == GitRepositoryStatus.Conflict)
            {
                result = RebaseAbort(workingDirectory);
            }
            else
            {
                result = RevertAllChanges(workingDirectory);
            }
            
            return result;
        }

        private Result<Nothing, VersionControlError> RevertAllChanges(string workingDirectory)
        {
            // The unit content directory is deleted first and only then does the revert operation
            // run; the deletion runs inside WithAllowedPath for that directory.
            var unitContentDirectory = Path.Combine(workingDirectory, "mprcontents");
            if (fileSystem.DirectoryExists(unitContentDirectory))
            {
                fileSystem.WithAllowedPath(unitContentDirectory, () =>
                    fileSystem.DeleteDirectory(unitContentDirectory));
            }

            var restoreResult = versionControlManager.GetOperation<IRevertAllOperation>(workingDirectory).Execute(workingDirectory);
            if (restoreResult.IsError)
            {
                return restoreResult.ErrorValue.AsResultOf(RESTORING_THE_APP);
            }
            return NewResult.Ok();
        }

        private Result<Nothing, VersionControlError> RebaseAbort(string workingDirectory)
        {
            // Aborting a rebase needs the current user's signature; if it cannot be read, no
            // rebase call is made.
            var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(workingDirectory);

            if (signatureResult.IsError)
            {
                return signatureResult.ErrorValue.AsResultOf(RESTORING_THE_APP);
            }
            // The rebase result is returned as is, without the restore context label the other
            // errors get.
            return gitRepositoryService.Rebase(workingDirectory, signatureResult.OkValue, Api.Rebase.RebaseOption.Abort);
        }
    }
}
