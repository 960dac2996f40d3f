/*
 * Runs and aborts merges in a working directory, clearing the conflict cache directory around
 * both.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.VersionControl.Actions.Git.Requests;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitMergeAction : GitFallbackAction<GitMergeStatus>, IGitMergeAction
    {
        private IGitRepositoryService gitRepositoryService;
        private IMergeMarkerService mergeMarkerService;
        private IConflictCacheDirectoryService conflictCacheDirectoryService;

        public GitMergeAction(IGitRepositoryService gitRepositoryService, IMergeMarkerService mergeMarkerService, IConflictCacheDirectoryService conflictCacheDirectoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
            this.mergeMarkerService = mergeMarkerService;
            this.conflictCacheDirectoryService = conflictCacheDirectoryService;
        }

        public Result<GitMergeStatus, VersionControlError> Merge(string workingDirectory, string branchName, GitSignature signature, GitFastForwardStrategy fastForwardStrategy)
        {
            // Clearing the cache comes first, and a failed clean-up stops the merge before the
            // repository is touched.
            var cleanUpResult = conflictCacheDirectoryService.CleanUp(workingDirectory);
            if (cleanUpResult.IsError)
                return cleanUpResult.ErrorValue.AsResultOf("clean up merge cache directory");

            return gitRepositoryService.Merge(workingDirectory, branchName, signature, fastForwardStrategy);
        }

        /// <summary>
        /// Deletes the merge marker and clears the cache, then aborts the merge. The results of the
        /// first two calls are not checked, so the abort runs whatever they return, and only the
        /// abort's result reaches the caller.
        /// </summary>
        public Result<Nothing, VersionControlError> Abort(string workingDirectory)
        {
            mergeMarkerService.Delete(workingDirectory);
            conflictCacheDirectoryService.CleanUp(workingDirectory);
            return gitRepositoryService.MergeAbort(workingDirectory);
        }
    }
}
