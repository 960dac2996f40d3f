/*
 * Updates a local Git working copy by fetching and then merging the current branch's tracked
 * upstream into HEAD. A fast-forward is tried first, and a normal merge otherwise. When HEAD
 * moved, the result holds the new and previous HEAD revisions; when nothing changed or the merge
 * conflicted, it holds neither. A conflict instead flags the project file in the request state and
 * saves the conflicting project files. Fetch, signature and merge failures are returned as errors,
 * and LibGit2Sharp exceptions are converted by the exception handler.
 */
using System;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitUpdateOperation : IUpdateOperation
    {
        [NotNull] private readonly IGitFetchAction gitFetchAction;

        [NotNull] private readonly IGitExceptionHandler gitExceptionHandler;

        [NotNull] private readonly IGitMergeAction mergeAction;

        [NotNull] private readonly IGitSignatureProvider gitSignatureProvider;

        [NotNull] private readonly IGitSaveConflictingMprsAction gitSaveConflictingMprsAction;

        private readonly IGitVersionControlSystem system;

        public GitUpdateOperation(
            [NotNull] IGitFetchAction gitFetchAction,
            [NotNull] IGitExceptionHandler gitExceptionHandler,
            [NotNull] IGitMergeAction mergeAction,
            [NotNull] IGitSignatureProvider gitSignatureProvider,
            [NotNull] IGitSaveConflictingMprsAction gitSaveConflictingMprsAction,
            IGitVersionControlSystem system
        )
        {
            this.system = system;
            this.gitFetchAction = gitFetchAction;
            this.gitExceptionHandler = gitExceptionHandler;
            this.mergeAction = mergeAction;
            this.gitSignatureProvider = gitSignatureProvider;
            this.gitSaveConflictingMprsAction = gitSaveConflictingMprsAction;
        }

        public Result<UpdateResult, VersionControlError> Execute(UpdateRequest updateRequest)
        {
            // The repository is opened before fetching and disposed when Execute returns. A fetch
            // error returns without any merge.
            using var repo = new Repository(updateRequest.State.ProjectDirectory);
            return gitFetchAction.Execute(updateRequest.State.ProjectDirectory, false)
                                 .IsError(out var fetchError)
                ? NewResult.Error(fetchError)
                : DoUpdate(updateRequest, repo);
        }

        private Result<UpdateResult, VersionControlError> DoUpdate(UpdateRequest updateRequest, Repository repo)
        {
            // Starts as None/None, which is what callers get on a conflict or when HEAD did not
            // move.
            var updateResult = new UpdateResult(Option.None, Option.None);
            // Captured before merging so the new tip can be compared with it afterwards.
            var previousRevision = Api.Revision.Hash(repo.Head.Tip.Sha);
            // The signature is passed to both merge attempts; failing to retrieve it stops the
            // update before any merge.
            var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(updateRequest.State.ProjectDirectory);
            if (signatureResult.IsError(out var error))
            {
                return NewResult.Error(error);
            }

            try
            {
                var mergeResult = TryMerge(repo, signatureResult.OkValue);
                if (mergeResult.IsError(out var mergeError))
                {
                    return NewResult.Error(mergeError);
                }

                // On a conflict the revision pair stays None. A failure to save the conflicting
                // project files replaces the result with that error.
                if (mergeResult.OkValue == GitMergeStatus.Conflict)
                {
                    updateRequest.State.SetIsProjectFileConflicted(true);
                    if (gitSaveConflictingMprsAction.SaveConflictingMprFiles(updateRequest.State)
                                                    .IsError(out var mprError)
                    )
                    {
                        return NewResult.Error(mprError);
                    }
                }
                else if (repo.Head.Tip.Sha != previousRevision.ToString())
                {
                    // For example, HEAD at abc fast-forwarded to def gives UpdateResult(def, abc).
                    updateResult = new UpdateResult(Api.Revision.Hash(repo.Head.Tip.Sha), previousRevision);
                }

                return NewResult.Ok(updateResult);
            }
            catch (LibGit2SharpException ex)
            {
                // No remote URL is passed, so an authentication-like message here does not clear
                // saved credentials.
                var gitError = gitExceptionHandler.HandleException(ex, "Failed to merge changes", Option.None);
                return NewResult.Error(gitError);
            }
        }

        private Result<GitMergeStatus, VersionControlError> TryMerge(IRepository repo, GitSignature signature)
        {
            var workingDirectory = repo.Info.WorkingDirectory;
            // Uses the upstream tracked by the current branch; FriendlyName is its short name,
            // such as origin/main.
            var trackedBranchName = repo.Head.TrackedBranch.FriendlyName;
            var fastForwardResult = mergeAction.Merge(workingDirectory, trackedBranchName, signature, GitFastForwardStrategy.FastForwardOnly);
            // Any error from the fast-forward-only attempt leads to a second attempt with the
            // default strategy, not only a rejected fast-forward.
            if (fastForwardResult.IsOk)
            {
                return fastForwardResult;
            }

            // no fast-forward possible: perform normal merge instead
            return mergeAction.Merge(workingDirectory, trackedBranchName, signature, GitFastForwardStrategy.Default);
        }

        /// <summary>
        /// Pairs the operation interface with the injected Git system, identifying this
        /// implementation for that system.
        /// </summary>
        public (Type, Api.IVersionControlSystem) Signature => (typeof(IUpdateOperation), system);
    }
}
