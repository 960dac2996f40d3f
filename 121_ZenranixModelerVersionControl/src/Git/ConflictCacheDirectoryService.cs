using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git
{
    /// <summary>
    /// Removes the Base, Mine and Theirs copies left by conflict resolution, whose paths GitUtils
    /// derives from the working directory.
    /// </summary>
    [Service]
    public class ConflictCacheDirectoryService : IConflictCacheDirectoryService
    {
        private const string CLEAN_UP_MERGE_CACHE_DIRECTORY = "clean up merge cache directory for";
        private IGitRepositoryService gitRepositoryService;
        private IFileSystem fileSystem;

        public ConflictCacheDirectoryService(IGitRepositoryService gitRepositoryService, IFileSystem fileSystem)
        {
            this.gitRepositoryService = gitRepositoryService;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// All three copies are deleted before any result is checked, so one failure does not leave
        /// the others behind. Only the first error in Base, Mine, Theirs order is returned, and
        /// later ones are dropped.
        /// </summary>
        public Result<Nothing, VersionControlError> CleanUp(string workingDirectory)
        {
            MergeSpecificFileDirectoryPaths conflictingMprsDirectoryPaths = GitUtils.GetConflictingMprsDirectoryPaths(workingDirectory);
            Result<Nothing, VersionControlError> deleteBaseResult = DeleteConflictingCopy(workingDirectory, conflictingMprsDirectoryPaths.BaseDirectoryPath);
            Result<Nothing, VersionControlError> deleteMineResult = DeleteConflictingCopy(workingDirectory, conflictingMprsDirectoryPaths.MineDirectoryPath);
            Result<Nothing, VersionControlError> deleteTheirsResult = DeleteConflictingCopy(workingDirectory, conflictingMprsDirectoryPaths.TheirsDirectoryPath);

            if (deleteBaseResult.IsError)
            {
                return deleteBaseResult.ErrorValue.AsResultOf($"{CLEAN_UP_MERGE_CACHE_DIRECTORY} Base version");
            }

            if (deleteMineResult.IsError)
            {
                return deleteMineResult.ErrorValue.AsResultOf($"{CLEAN_UP_MERGE_CACHE_DIRECTORY} Mine version");
            }

            if (deleteTheirsResult.IsError)
            {
                return deleteTheirsResult.ErrorValue.AsResultOf($"{CLEAN_UP_MERGE_CACHE_DIRECTORY} Theirs version");
            }

            return NewResult.Ok();
        }

        private Result<Nothing, VersionControlError> DeleteConflictingCopy(string workingDirectory, string conflictingCopyPath)
        {
            // A missing directory counts as already cleaned, so repeated clean-ups succeed.
            if (!fileSystem.DirectoryExists(conflictingCopyPath))
            {
                return NewResult.Ok();
            }

            /*
            Git will fail in case we remove a folder which contains a git repository or where a worktree exists for.
            Therefore we first try to remove a worktree.
            If we fail in doing so, we still remove the dir since it could be the case that the worktree
            got deleted while the MPR copy still remains.
            */
            gitRepositoryService.WorktreeRemove(workingDirectory, conflictingCopyPath);

            // Only this deletion can make the method fail; a failed worktree removal on its own
            // does not.
            try
            {
                if (fileSystem.DirectoryExists(conflictingCopyPath)) // In case the worktree removal was not able to remove the dir as well:
                {
                    fileSystem.DeleteDirectory(conflictingCopyPath);
                }
            }
            catch (Exception ex)
            {
                // A deletion failure is returned rather than thrown, so CleanUp still attempts the
                // remaining copies.
                return NewResult.Error(new VersionControlError(ex));
            }

            return NewResult.Ok();
        }
    }
}
