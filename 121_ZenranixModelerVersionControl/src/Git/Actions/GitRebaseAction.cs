/*
 * Runs a Git rebase for a project through three entry points: step, continue and abort. Each one
 * prepares the project directory and then calls a shared private routine that runs the rebase with
 * the current user's signature. Continuing first commits any pending working-copy changes and
 * writes metadata notes from the shared RevRebaseState. On failure the state is refreshed from the
 * repository, and a stop on conflicts comes back as an ok NeedToResolveConflicts status rather
 * than an error.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.VersionControl.Git.ConflictState;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl.Git.Actions
{
    [Service]
    internal class GitRebaseAction : IGitRebaseAction
    {
        private readonly IGitVersionControlAnalyticsScopeFactory _analyticScopeFactory;
        private readonly IGitSaveConflictingMprsAction _gitSaveConflictingMprsAction;
        private readonly IVersionControlManager _versionControlManager;
        private readonly IGitSignatureProvider _gitSignatureProvider;
        private readonly IGitRepositoryService _gitRepositoryService;
        private readonly IRevisionMetadataManager _revisionMetadataManager;
        private readonly IMergeMarkerService _mergeMarkerService;
        private readonly IConflictCacheDirectoryService _conflictCacheDirectoryService;

        public GitRebaseAction(IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
            IGitSaveConflictingMprsAction gitSaveConflictingMprsAction,
            IVersionControlManager versionControlManager,
            IGitSignatureProvider gitSignatureProvider,
            IGitRepositoryService gitRepositoryService,
            IRevisionMetadataManager revisionMetadataManager,
            IMergeMarkerService mergeMarkerService,
            IConflictCacheDirectoryService conflictCacheDirectoryService)
        {
            _analyticScopeFactory = analyticScopeFactory;
            _gitSaveConflictingMprsAction = gitSaveConflictingMprsAction;
            _versionControlManager = versionControlManager;
            _gitSignatureProvider = gitSignatureProvider;
            _gitRepositoryService = gitRepositoryService;
            _revisionMetadataManager = revisionMetadataManager;
            _mergeMarkerService = mergeMarkerService;
            _conflictCacheDirectoryService = conflictCacheDirectoryService;
        }


        /// <summary>
        /// Clears the project's conflict cache before stepping, so files cached for an earlier
        /// conflict are not left in place during this run.
        /// </summary>
        public Result<RebaseStatus, VersionControlError> Rebase(RevRebaseState state)
        {
            _conflictCacheDirectoryService.CleanUp(state.ProjectDirectory);

            return Rebase(state, RebaseOption.Step);
        }

        public Result<RebaseStatus, VersionControlError> Continue(RevRebaseState state)
        {
            return Rebase(state, RebaseOption.Continue);
        }

        /// <summary>
        /// Deletes merge markers and clears the conflict cache before aborting, because an aborted
        /// rebase leaves nothing to resolve.
        /// </summary>
        public Result<RebaseStatus, VersionControlError> Abort(RevRebaseState state)
        {
            _mergeMarkerService.Delete(state.ProjectDirectory);
            _conflictCacheDirectoryService.CleanUp(state.ProjectDirectory);

            return Rebase(state, RebaseOption.Abort);
        }

        /// <summary>
        /// Returns Finish or Abort on a clean run, NeedToResolveConflicts when the repository stops
        /// on conflicts, and an error otherwise. The state is not touched when the commit
        /// adjustment or the signature lookup fails early.
        /// </summary>
        private Result<RebaseStatus, VersionControlError> Rebase(RevRebaseState state, RebaseOption option)
        {
            IVersionControlAnalyticsScope revRebaseActionScope =
                _analyticScopeFactory.OpenRebaseActionScope(GitVersionControlClient.GitCLI, option);

            var workingDirectory = state.ProjectDirectory;

            // Only Continue commits pending working-copy changes before the rebase resumes. A
            // failure here returns before the signature lookup and is not reported to the
            // analytics scope.
            if (option == RebaseOption.Continue)
            {
                Result<Nothing, VersionControlError> adjustCommit = AdjustCommit(state, workingDirectory);

                if (adjustCommit.IsError)
                {
                    return NewResult.Error(adjustCommit.ErrorValue);
                }
            }

            Result<GitSignature, VersionControlError> gitSignatureResult =
                _gitSignatureProvider.RetrieveCurrentUserSignature(workingDirectory);

            if (ResultOkErrorUtil.IsError(gitSignatureResult, out VersionControlError gitSignatureError))
            {
                return NewResult.Error(gitSignatureError);
            }

            Result<Nothing, VersionControlError> rebaseResult = _gitRepositoryService.Rebase(workingDirectory,
                gitSignatureResult.OkValue, option);

            if (rebaseResult.IsOk)
            {
                // Abort maps to Abort, while Skip and every other option, including Step and
                // Continue, map to Finish, so a successful run reports that the rebase completed.
                RebaseStatus rebaseStatus = option switch
                {
                    RebaseOption.Abort => RebaseStatus.Abort,
                    RebaseOption.Skip => RebaseStatus.Finish,
                    _ => RebaseStatus.Finish
                };

                revRebaseActionScope.AcceptSuccess();
                state.Status = Option.From(rebaseStatus);
                // Setting the step index equal to the total marks every step as done, so the
                // progress reads as complete.
                state.CurrentStepIndex = state.TotalStepCount;

                return NewResult.Ok(rebaseStatus);
            }

            // A failed rebase may simply have stopped on conflicts, so the state is re-read from
            // the repository to tell that case apart from a real error. If the re-read fails, its
            // error is returned in place of the rebase error.
            if (ResultOkErrorUtil.IsError(_gitRepositoryService.UpdateRebaseState(state),
                    out VersionControlError updateStateError))
                return updateStateError.AsResultOf("update rebase state");

            Option<RebaseStatus> currentStatus = state.Status;
            if (currentStatus.HasValue && currentStatus.Value == RebaseStatus.NeedToResolveConflicts)
            {
                Result<bool, VersionControlError> isProjectFileConflicted =
                    _gitRepositoryService.IsProjectFileConflicted(state.ProjectDirectory);
                if (ResultOkErrorUtil.IsError(isProjectFileConflicted, out VersionControlError isFileConflictedError))
                    return isFileConflictedError.AsResultOf("check the project file is conflicted");

                // The conflict flag is set and the Mprs are saved only when the project file is
                // itself conflicted. In either case the conflict status is still returned as ok.
                if (isProjectFileConflicted.OkValue &&
                    ResultOkErrorUtil.IsError(
                        state.SetProjectFileConflictedAndSaveConflictingMprs(_mergeMarkerService,
                            _gitSaveConflictingMprsAction),
                        out VersionControlError conflictMprError))
                {
                    return NewResult.Error(conflictMprError);
                }

                // A stop on conflicts is recorded in analytics as a success, not as an error.
                revRebaseActionScope.AcceptSuccess();
                return NewResult.Ok(RebaseStatus.NeedToResolveConflicts);
            }

            // Any other failure is stored on the state with Error severity, so it stays with the
            // state after this call returns, and it is also returned.
            state.ProcessError =
                new VersionControlErrorContainer(rebaseResult.ErrorValue.ErrorMessage, ErrorSeverity.Error,
                    string.Empty);

            revRebaseActionScope.AcceptError(rebaseResult.ErrorValue);

            return NewResult.Error(rebaseResult.ErrorValue);
        }

        /// <summary>
        /// Commits any working-copy changes using the current user's signature and the state's
        /// current commit message. It then writes the pending commit metadata as a JSON note under
        /// refs/notes/mx_metadata, and returns ok without committing when there are no changes.
        /// </summary>
        private Result<Nothing, VersionControlError> AdjustCommit(RevRebaseState state, string workingDirectory)
        {
            if (IsNothingToCommit(state))
            {
                return NewResult.Ok();
            }

            // Fix commit metadata
            Result<GitSignature, VersionControlError> gitSignatureResult =
                _gitSignatureProvider.RetrieveCurrentUserSignature(workingDirectory);

            if (ResultOkErrorUtil.IsError(gitSignatureResult, out VersionControlError gitSignatureError))
            {
                return NewResult.Error(gitSignatureError);
            }

            Result<Nothing, VersionControlError> commitResult = _gitRepositoryService.Commit(
                workingDirectory,
                gitSignatureResult.OkValue,
                state.CurrentCommitMessage,
                SignatureMode.DoNotMatterSignatureAuthorAndCommitter);

            if (commitResult.IsError)
            {
                return NewResult.Error(commitResult.ErrorValue);
            }

            // Adjust metadata notes
            if (state.CommitState != null)
            {
                // This step runs only when commit metadata is pending. The revision metadata
                // manager serializes that metadata to JSON before it is written as a note.
                Result<Nothing, VersionControlError> notesResult = _gitRepositoryService.AddObjectNotes(
                    workingDirectory,
                    gitSignatureResult.OkValue,
                    "refs/notes/mx_metadata",
                    _revisionMetadataManager.ToJson(state.CommitState.Metadata));

                if (notesResult.IsError)
                {
                    return NewResult.Error(notesResult.ErrorValue);
                }
            }

            // CommitState is cleared only after both the commit and the notes succeed, so a later
            // Continue does not write the metadata again. An earlier failure returns first and
            // leaves it set.
            state.CommitState = null;

            return NewResult.Ok();
        }

        /// <summary>
        /// Returns true only when the in-rebase working-copy check succeeds and lists no file
        /// changes. If the check fails, this returns false and the commit is attempted anyway.
        /// </summary>
        private bool IsNothingToCommit(RevRebaseState state)
        {
            var status = _versionControlManager
                .GetOperation<ICheckWorkingCopyOperation>(state.ProjectDirectory)
                .ExecuteInRebase(state.ProjectDirectory);

            return !status.IsError && !status.OkValue.FileChanges.Any();
        }
    }
}
