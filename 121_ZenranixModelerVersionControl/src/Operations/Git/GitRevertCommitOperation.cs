/*
 * Reverts one commit in a Git project and reports whether the project file ended up conflicted.
 * Execute accepts only hash revisions and cleans the conflict cache directory. It then sets the
 * revert-running flag in the root context, asks the repository service to revert, and checks the
 * project file for conflicts. Any exception thrown along the way becomes an error naming the
 * requested revision.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
internal class GitRevertCommitOperation : IRevertCommitOperation
{
    private IGitVersionControlSystem system;
    private IGitRepositoryService gitRepositoryService;
    private IRootContext rootContext;
    private IConflictCacheDirectoryService conflictCacheDirectoryService;

    public GitRevertCommitOperation(
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService,
        IRootContext rootContext,
        IConflictCacheDirectoryService conflictCacheDirectoryService
    )
    {
        this.system = system;
        this.gitRepositoryService = gitRepositoryService;
        this.rootContext = rootContext;
        this.conflictCacheDirectoryService = conflictCacheDirectoryService;
    }

    public Result<CommitRevertResult, VersionControlError> Execute(RevertCommitRequest request)
    {
        try
        {
            // Only a HashRevision can be reverted here; any other Revision subtype returns an
            // error before the cache or the context is touched.
            if (request.Revision is not HashRevision hashRevision)
            {
                return NewResult.Error(new VersionControlError("Invalid revision type for Git."));
            }

            // Cache clean-up comes before the running flag is set, so a clean-up failure returns
            // with the flag unchanged.
            if (this.conflictCacheDirectoryService.CleanUp(request.ProjectDir).IsError(out var cleanUpResult))
            {
                return cleanUpResult.AsResultOf("clean up merge cache directory");
            }

            // The flag is set just before the revert call and cleared again on a revert error or
            // when there is nothing to revert.
            rootContext.Set("version-control.revert.running", true);
            Result<GitRevertStatus, VersionControlError> revertStatus = gitRepositoryService.RevertCommit(request.ProjectDir, hashRevision.Hash);
            if (revertStatus.IsError(out var revertError))
            {
                rootContext.Set("version-control.revert.running", false);
                return revertError.AsResultOf("revert changes");
            }

            // A revert with nothing to revert is reported as Success and clears the running flag;
            // a completed revert, or one that stopped on conflicts, goes on to the conflict check.
            if (revertStatus.OkValue == GitRevertStatus.NothingToRevert)
            {
                rootContext.Set("version-control.revert.running", false);
                return NewResult.Ok(CommitRevertResult.Success);
            }

            // This check runs only after a revert that did something; an error here is returned
            // without touching the running flag.
            Result<bool, VersionControlError> isConflictedResult = gitRepositoryService.IsProjectFileConflicted(request.ProjectDir);
            if (isConflictedResult.IsError(out var conflictedError))
            {
                return conflictedError.AsResultOf("determine whether project file is conflicted");
            }

            // A conflicted project file yields Conflicted; otherwise the result is
            // SuccessWithMpkUpdate.
            return NewResult.Ok(isConflictedResult.OkValue ? CommitRevertResult.Conflicted : CommitRevertResult.SuccessWithMpkUpdate);
        }
        catch (Exception)
        {
            // The exception itself is not kept; the message holds only the revision's string form.
            return NewResult.Error(new VersionControlError($"Failed to revert commit {request.Revision}"));
        }
    }

    public (Type, IVersionControlSystem) Signature => (typeof(IRevertCommitOperation), system);
}
