/*
 * Checks a working copy and reports its local changes, whether an update from the remote is
 * needed, a local commit support value and a final flag. Normal mode and rebase mode share one
 * path, which checks branch tracking, then index conflicts, then changes on disk, in that order.
 * Only normal mode requires a tracking branch and fetches from the remote. A network error during
 * that fetch does not fail the check: it returns the local changes with local commit support
 * Unknown and the final flag set to true. Every other error is returned as an error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitCheckWorkingCopyOperation(IGitFetchAction gitFetchAction,
        IGitGetChangesOnDiskAction gitGetChangesOnDiskAction, IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService)
        : ICheckWorkingCopyOperation
    {
        private readonly IGitFetchAction gitFetchAction = gitFetchAction;

        private readonly IGitGetChangesOnDiskAction gitGetChangesOnDiskAction = gitGetChangesOnDiskAction;

        private readonly IGitVersionControlSystem system = system;

        private readonly IGitRepositoryService gitRepositoryService = gitRepositoryService;

        public Result<WorkingCopyCheckResult, VersionControlError> Execute(string projectDirectory)
        {
            return this.ExecuteForState(projectDirectory, GitRepositoryStatus.Ok);
        }

        public Result<WorkingCopyCheckResult, VersionControlError> ExecuteInRebase(string projectDirectory)
        {
            return this.ExecuteForState(projectDirectory, GitRepositoryStatus.Rebasing);
        }

        private Result<WorkingCopyCheckResult, VersionControlError> ExecuteForState(string projectDirectory,
            GitRepositoryStatus repoState)
        {
            // In rebase mode the tracking query still runs and its errors still fail the check,
            // but its true or false value is ignored.
            bool isRebaseState = repoState == GitRepositoryStatus.Rebasing;
            Result<bool, VersionControlError> isCurrentBranchTrackingResult =
                this.gitRepositoryService.IsCurrentBranchTracking(projectDirectory);
            if (isCurrentBranchTrackingResult.IsError(out VersionControlError trackingError))
            {
                return trackingError.AsResultOf(
                    "determine whether current branch is tracking");
            }

            if (!isRebaseState && !isCurrentBranchTrackingResult.OkValue)
            {
                // The error message has the possible-rebase-state hint appended on a new line.
                return NewResult.Error<VersionControlError>(
                    new NoRemoteTrackingBranchError(Resources.NoRemoteTrackingBranchError + Environment.NewLine +
                                                    Resources.PossibleRebaseStateMessage));
            }

            // Only the error case of the conflict query is examined, and its Ok value is never
            // read. Any error from it, whatever its cause, is reported as a file conflict.
            if (this.gitRepositoryService.IsIndexHasConflicts(projectDirectory).IsError(out _))
            {
                return NewResult.Error<VersionControlError>(
                    new ConflictedError(Zenranix.Modeler.Properties.Resources.FileConflictMessage, null));
            }

            Result<IList<FileChange>, VersionControlError> changesOnDiskList =
                this.gitGetChangesOnDiskAction.Execute(projectDirectory);
            if (changesOnDiskList.IsError(out VersionControlError changesError))
            {
                return NewResult.Error(changesError);
            }

            IList<FileChange> localChanges = changesOnDiskList.OkValue;
            bool updateNecessary = false;
            if (!isRebaseState)
            {
                Result<GitFetchActionResult, VersionControlError> fetchResult =
                    this.gitFetchAction.Execute(projectDirectory, false);
                if (fetchResult.IsError(out VersionControlError fetchError))
                {
                    // A network error becomes an Ok result: update necessity is reported as false,
                    // local commit support as Unknown and the final flag as true, and the changes
                    // on disk read above are still included.
                    if (fetchError is NetworkConnectionError)
                    {
                        return NewResult.Ok(
                            new WorkingCopyCheckResult(localChanges, false, LocalCommitSupport.Unknown, true));
                    }

                    return NewResult.Error(fetchError);
                }

                // This is reached only in normal mode, so in rebase mode updateNecessary stays
                // false.
                updateNecessary = fetchResult.OkValue.IsUpdateNecessary;
            }

            // Both modes end here with local commit support ChoiceAvailable and the final flag
            // false. For example, a rebase with two changed files yields (those 2 changes, false,
            // ChoiceAvailable, false).
            return NewResult.Ok(
                new WorkingCopyCheckResult(localChanges, updateNecessary, LocalCommitSupport.ChoiceAvailable, false));
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckWorkingCopyOperation), this.system);
    }
}
