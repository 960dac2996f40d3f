/*
 * Builds and validates the state for a merge. The interactive path checks the project file, reads
 * the remote repository from the local checkout and lets the matching version-control-specific
 * preparer create the state. It then runs a prerequisite process and finally asks the UI to fill
 * in the rest of the state. The first failing stage ends the chain with a failed Result. Within
 * the process, a step stops the run by setting info.Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Status;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl
{
    [Utility.Service]
    public class MergeStatePreparer : IMergeStatePreparer
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly IProjectFileMergerUI projectFileMergerUI;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IRevMergeStateFillerUI revMergeStateFillerUI;
        private readonly IDialogs dialogs;
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;
        private readonly IVersionControlErrorManager versionControlErrorManager;
        private readonly IWorkingCopyLockHandlerUI workingCopyLockHandlerUI;
        /// <summary>
        /// There is one preparer per version control system. PrepareRevMergeState and
        /// CreateMergeState pick the first one whose VersionControlSystem equals the repository's,
        /// and First throws InvalidOperationException when none matches.
        /// </summary>
        private readonly IEnumerable<IVersionedMergeStatePreparer> vcsMergeStatePreparers;
        public MergeStatePreparer(
            IVersionControlManager versionControlManager,
            IProjectFileMergerUI projectFileMergerUI,
            ILocalCheckoutFactory localCheckoutFactory,
            IStatusCacheManager statusCacheManager,
            IRevMergeStateFillerUI revMergeStateFillerUI,
            IDialogs dialogs,
            IProcessFactory processFactory,
            IProcessRunnerFactory processRunnerFactory,
            IVersionControlErrorManager versionControlErrorManager,
            IWorkingCopyLockHandlerUI workingCopyLockHandlerUI,
            IEnumerable<IVersionedMergeStatePreparer> vcsMergeStatePreparers
        )
        {
            this.versionControlManager = versionControlManager;
            this.projectFileMergerUI = projectFileMergerUI;
            this.localCheckoutFactory = localCheckoutFactory;
            this.statusCacheManager = statusCacheManager;
            this.revMergeStateFillerUI = revMergeStateFillerUI;
            this.dialogs = dialogs;
            this.processFactory = processFactory;
            this.processRunnerFactory = processRunnerFactory;
            this.versionControlErrorManager = versionControlErrorManager;
            this.vcsMergeStatePreparers = vcsMergeStatePreparers;
            this.workingCopyLockHandlerUI = workingCopyLockHandlerUI;
        }

        public Result<IMergeState> PrepareRevMergeState(IProject project, IRemoteRepository repository, IRevLine branch)
        {
            // The branch is cast to ILocalGitBranch, so passing any other IRevLine throws
            // InvalidCastException before the preparer runs.
            return (vcsMergeStatePreparers.First(x => x.VersionControlSystem == repository.VersionControlSystem))
                .PrepareRevMergeState(project, repository, (ILocalGitBranch)branch);
        }

        public Result<IMergeState> PrepareRevMergeStateInteractively(IProject project, MergeType mergeType)
        {
            // A false answer from the project file check ends the merge before any checkout lookup
            // or state creation happens.
            if (!projectFileMergerUI.CheckProjectFileConflicted(project))
            {
                return Result.Failure<IMergeState>("Project file conflicted.");
            }
            var localCheckoutOption = localCheckoutFactory.TryCreate(project.FilePath);
            if (!localCheckoutOption.HasValue)
            {
                // Unlike the other stages, this one throws rather than returning a failed Result.
                throw new InvalidOperationException("Cannot get information about local checkout.");
            }
            // Item1 of the checkout tuple is the remote repository; the branch step looks the
            // checkout up again to get the current branch.
            IRemoteRepository repository = localCheckoutOption.Value.Item1;

            // No merge branch is chosen yet. For a normal merge, the candidate branches are collected
            // during the prerequisite run.
            var state = CreateMergeState(project, mergeType, repository, Option.None);
            Result<IMergeState> prerequisitesResult = CheckPrerequisites(state);
            if (prerequisitesResult.Failed)
            {
                return prerequisitesResult;
            }
            // Only reached when the prerequisite Result succeeded.
            return RetrieveStateNecessaryData(state);
        }

        /// <summary>
        /// Uses the same preparer selection as PrepareRevMergeState, but here the branch is an
        /// Option, and it is None in the interactive path.
        /// </summary>
        private IMergeState CreateMergeState(
            IProject project,
            MergeType mergeType,
            IRemoteRepository repository,
            Option<ILocalGitBranch> mergeBranch)
        {
            return (vcsMergeStatePreparers.First(x => x.VersionControlSystem == repository.VersionControlSystem))
                .CreateMergeState(project, mergeType, repository, mergeBranch);
        }

        private Result<IMergeState> CheckPrerequisites(IMergeState state)
        {
            // Each early check returns before the process is built, so no process is created for a
            // null state, a locked working copy or a status cache with conflicts.
            if (state is null)
            {
                return Result.Failure<IMergeState>("State is null.");
            }

            if (!workingCopyLockHandlerUI.EnsureWorkingCopyIsNotLocked(state.ProjectDirectory))
            {
                return Result.Failure<IMergeState>("Working copy is locked.");
            }

            // Existing conflicts in the status cache block a new merge, and the user is told why
            // before the failure is returned.
            if (statusCacheManager.CacheHasConflicts())
            {
                dialogs.Info(Resources.CannotMergeBecauseConfictsMessage);
                return Result.Failure<IMergeState>("Status cache has conflicts");
            }

            // Steps are added in order: the working copy check first, then branch retrieval for
            // a normal merge only.
            IProcess process = processFactory.Create(Resources.CheckPrerequisitesProcessTitle, true);
            IProcessRunner processRunner = processRunnerFactory.Create(process);
            AddCheckWorkingCopyStep(process, state);
            if (state.MergeType == MergeType.Normal)
            {
                AddRetrieveBranchNamesStep(process, state);
            }
            // Result.Conditional turns the runner's outcome into either a success carrying the
            // same state or a failure with this message.
            return Result.Conditional(processRunner.Run(), state, "Prerequisite process has failed.");
        }

        private Result<IMergeState> RetrieveStateNecessaryData(IMergeState state)
        {
            // FillData works on the state in place, and the returned Result carries that same
            // state object.
            return Result.Conditional(revMergeStateFillerUI.FillData(state), state, "Necessary data could not be retrieved.");
        }

        private void AddCheckWorkingCopyStep(IProcess process, IMergeState state)
        {
            process.AddStep(
                Resources.CheckWorkingCopyStepTitle,
                false,
                info =>
                {
                    info.ReportMessage(Resources.CheckWorkingCopyStepDescription);

                    // Any change on disk counts, whatever its kind. An error from the operation is
                    // shown to the user and cancels the process.
                    var getChangesResult =
                        versionControlManager.GetOperation<IGetChangesOnDiskOperation>(state.ProjectDirectory)
                                             .Execute(state.ProjectDirectory);
                    if (getChangesResult.IsError(out VersionControlError error))
                    {
                        versionControlErrorManager.HandleErrorInteractive(error);
                        info.Cancelled = true;
                        return;
                    }

                    bool uncommittedChanges = getChangesResult.OkValue.Any();
                    if (CheckUncommittedChanges(state, uncommittedChanges))
                    {
                        info.Cancelled = true;
                    }
                });
        }

        /// <summary>
        /// Returns true when the process must be cancelled. It returns false when there are no
        /// changes; for Git it returns true after an error dialog; for other states it returns true
        /// unless the user picks Proceed.
        /// </summary>
        private bool CheckUncommittedChanges(IMergeState mergeState, bool uncommittedChanges)
        {
            if (!uncommittedChanges)
            {
                return false;
            }
            //For Git, we only have a single option of not committing changes before a merge
            if (mergeState is GitMergeState)
            {
                dialogs.Error(Properties.Resources.UncommittedChangesWhenMergingError);
                return true;
            }
            // Cancel is passed as the default button, and any answer other than Proceed cancels.
            var result = dialogs.AskWarning(Resources.UncommittedChangesMessage, new Zenranix.Modeler.Internationalization.LocalizableString[] {Resources.ProceedButtonText, Resources.CancelButtonText}, Resources.CancelButtonText);
            return result != Resources.ProceedButtonText;
        }

        private void AddRetrieveBranchNamesStep(IProcess process, IMergeState state)
        {
            process.AddStep(
                Resources.RetrieveBranchLinesStepTitle,
                false,
                info =>
                        {
                            info.ReportMessage(Resources.RetrieveBranchLinesStepDescription);

                            // The current branch from this lookup is used to drop the branch being
                            // merged into from the candidate list.
                            Option<(IRemoteRepository Repository, ILocalGitBranch CurrentBranch)> localCheckoutOption = localCheckoutFactory.TryCreate(state.ProjectFilePath);
                            var repository = localCheckoutOption.Value.Repository;
                            var getBranchesOperation = versionControlManager.GetOperation<IGetBranchesOperation>(
                                repository.VersionControlSystem);

                            var request = new GetBranchesRequest(repository, state.ProjectDirectory);
                            Result<GetBranchesResult, VersionControlError> getBranchesResult = getBranchesOperation.Execute(ref request);
                            if (getBranchesResult.IsError(out VersionControlError error))
                            {
                                versionControlErrorManager.HandleErrorInteractive(error);
                                info.Cancelled = true;
                                return;
                            }

                            // Only local Git branches are kept, the current branch is excluded by
                            // name, and the rest are appended to whatever state.Branches already
                            // holds. For example, with branches main, feature and a non-local one,
                            // and main checked out, only feature remains.
                            state.Branches.AddRange(
                                getBranchesResult.OkValue.Branches
                                        .Select(x => x.Item1)
                                        .OfType<ILocalGitBranch>()
                                        .Where(b => b.Name != localCheckoutOption.Value.CurrentBranch.Name));

                            // When nothing is left to merge from, such as a repository with only
                            // the current branch, an info message is shown and the process is
                            // cancelled.
                            if (state.Branches.Count == 0)
                            {
                                dialogs.Info(Resources.NoBranchesToMergeFromMessage);
                                info.Cancelled = true;
                            }
                        });
        }
    }
}
