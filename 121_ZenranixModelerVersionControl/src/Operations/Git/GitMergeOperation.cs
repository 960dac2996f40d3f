/*
 * Merges a branch into a Git project and records the conflict state when the merge leaves the
 * project file conflicted. Execute accepts only GitMergeState and obtains the user's signature. It
 * then sets the root-context flag "version-control.merge.running" and calls the merge action. A
 * merge without conflicts clears the flag, while a conflicted merge leaves it set. If the project
 * file is among the conflicts, its conflicting versions are saved through the merge state. Every
 * failure after the flag is set, including an exception, clears the flag before returning.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.ConflictState;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitMergeOperation : IMergeOperation
    {
        private readonly IGitMergeAction mergeAction;
        private readonly IGitSignatureProvider gitSignatureProvider;
        private readonly IGitSaveConflictingMprsAction gitSaveConflictingMprsAction;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IMergeMarkerService mergeMarkerService;
        private readonly IRootContext rootContext;
        public GitMergeOperation(
            IGitMergeAction mergeAction,
            IGitSignatureProvider gitSignatureProvider,
            IGitSaveConflictingMprsAction gitSaveConflictingMprsAction,
            IGitVersionControlSystem system,
            IGitRepositoryService gitRepositoryService,
            IMergeMarkerService mergeMarkerService,
            IRootContext rootContext
        )
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.mergeMarkerService = mergeMarkerService;
            this.rootContext = rootContext;

            this.mergeAction = mergeAction;
            this.gitSignatureProvider = gitSignatureProvider;
            this.gitSaveConflictingMprsAction = gitSaveConflictingMprsAction;
        }

        public Result<Nothing, VersionControlError> Execute(MergeRequest mergeRequest)
        {
            // Any other merge state type is treated as a caller error and throws instead of
            // returning an error result.
            if (!(mergeRequest.State is GitMergeState gitState))
            {
                throw new ArgumentException("This operation can only work with Git merge state.");
            }

            var gitSignatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(gitState.ProjectDirectory);

            // A signature failure returns before the flag is set, so this path needs no cleanup.
            if (gitSignatureResult.IsError(out var gitSignatureError))
            {
                return NewResult.Error(gitSignatureError);
            }

            try
            {
                // Set before merging so that other components can see a merge in progress. It is
                // cleared after a merge without conflicts or after a failure, so it stays set while
                // conflicts await resolution.
                this.rootContext.Set("version-control.merge.running", true);
                // The branch is identified by its friendly name, and the fast-forward decision is
                // delegated to conflict resolution.
                var mergeStatusResult = mergeAction.Merge(gitState.ProjectDirectory, gitState.Branch.FriendlyName, gitSignatureResult.OkValue, GitFastForwardStrategy.DelegateToConflictResolution);
                if (mergeStatusResult.IsOk)
                {
                    // Conflicts is a successful merge status rather than an error, so it is
                    // handled inside the Ok branch.
                    if (mergeStatusResult.OkValue == GitMergeStatus.Conflicts)
                    {
                        var projectConflictedResult =
                            gitRepositoryService.IsProjectFileConflicted(gitState.ProjectDirectory);
                        if (projectConflictedResult.IsError(out var projectConflictedError))
                        {
                            this.rootContext.Set("version-control.merge.running", false);
                            return projectConflictedError.AsResultOf("determine whether project file is in conflict state");
                        }

                        // Only a conflicted project file needs its versions saved. Conflicts
                        // limited to other files return Ok without touching the merge state, and
                        // the flag stays set.
                        if (projectConflictedResult.OkValue)
                        {
                            var setErrorResult =
                                gitState.SetProjectFileConflictedAndSaveConflictingMprs(
                                    mergeMarkerService,
                                    gitSaveConflictingMprsAction
                                );
                            // If saving the conflicting versions fails, the flag is cleared so the
                            // merge no longer appears to be running.
                            if (setErrorResult.IsError)
                            {
                                this.rootContext.Set("version-control.merge.running", false);
                                return setErrorResult.Map();
                            }
                        }
                    } else {
                        // With no conflicts the merge is finished, so the flag is cleared here.
                        this.rootContext.Set("version-control.merge.running", false);
                    }

                    return NewResult.Ok();
                }

                this.rootContext.Set("version-control.merge.running", false);
                return NewResult.Error(mergeStatusResult.ErrorValue);
            }
            catch (Exception ex)
            {
                // An exception anywhere in the merge path is turned into a VersionControlError
                // after the flag is cleared, so a throwing merge does not leave the flag set.
                this.rootContext.Set("version-control.merge.running", false);
                return NewResult.Error(new VersionControlError(ex));
            }
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IMergeOperation), system);
    }
}
