/*
 * Runs a project merge as one progress-reporting process of ordered steps that share a
 * GitMergeState. The steps are a version check, a project backup and an info load, then either a
 * Git merge or a commit revert depending on MergeType. These are followed by converting the
 * conflict base and head files, merging the project file, checking file conflicts, refreshing the
 * project and refreshing the status cache. Git steps record failures in the state's ProcessError
 * and cancel their step rather than throwing. DoMerge returns the runner's result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    internal class GitMerger : IMerger
    {
        [NotNull]
        private readonly IProcessFactory processFactory;

        [NotNull]
        private readonly IUpdater updater;

        [NotNull]
        private readonly IStatusCacheManager statusCacheManager;

        [NotNull]
        private readonly IProcessRunnerFactory processRunnerFactory;

        [NotNull]
        private readonly IVersionControlManager versionControlManager;

        [NotNull]
        private readonly IRevMergerCommonLogicProvider commonLogic;

        public GitMerger(
            [NotNull] IProcessFactory processFactory,
            [NotNull] IUpdater updater,
            [NotNull] IStatusCacheManager statusCacheManager,
            [NotNull] IProcessRunnerFactory processRunnerFactory,
            [NotNull] IVersionControlManager versionControlManager,
            [NotNull] IRevMergerCommonLogicProvider commonLogic)
        {
            this.processFactory = processFactory;
            this.updater = updater;
            this.statusCacheManager = statusCacheManager;
            this.processRunnerFactory = processRunnerFactory;
            this.versionControlManager = versionControlManager;
            this.commonLogic = commonLogic;
        }

        public VersionControlSystem VersionControlSystem => VersionControlSystem.Git;

        public bool DoMerge(IMergeState state)
        {
            // Any other IMergeState is rejected with InvalidOperationException before a process is
            // built.
            if (!(state is GitMergeState gitMergeState))
            {
                throw new System.InvalidOperationException("Expected Git state.");
            }

            var process = processFactory.Create(Resources.MergeProcessTitle);
            commonLogic.AddCheckVersionStep(process, state, () => Revision.Head, true, "latest");
            updater.AddBackupProjectStep(process, gitMergeState);
            updater.AddLoadMprInfoStep(process, gitMergeState);

            // For a MergeType other than Normal or Reversed, such as GetRevision, no Git step is
            // added, but all the remaining steps still run.
            if (state.MergeType == MergeType.Normal)
            {
                AddGitMergeStep(process, gitMergeState);
            }

            if (state.MergeType == MergeType.Reversed)
            {
                AddReverseGitMergeStep(process, gitMergeState);
            }

            updater.AddConvertFileStep(process, gitMergeState, s => s.ConflictBaseFilePath, "start revision");
            updater.AddConvertFileStep(process, gitMergeState, s => s.ConflictHeadFilePath, "end revision");
            updater.AddMergeProjectFileStep(process, gitMergeState);
            commonLogic.AddCheckFileConflictsStep(process, gitMergeState);
            updater.AddRefreshProjectStep(process, gitMergeState);

            statusCacheManager.AddRefreshStep(process);

            try
            {
                return processRunnerFactory.Create(process)
                                           .Run();
            }
            catch (ProgressException ex) when (ex.InnerException != null)
            {
                // Rethrows the step's own exception so callers see its real type. A
                // ProgressException without an inner exception propagates unchanged.
                throw ex.InnerException;
            }
        }

        private void AddGitMergeStep(IProcess process, GitMergeState state)
        {
            process.AddStep(Resources.MergeChangesStepTitle, true, info =>
            {
                info.ReportMessage(Resources.MergeChangesStepDescription);
                // A failed merge marks the step cancelled; the error itself is found in
                // state.ProcessError.
                if (!GitMerge(state, info.ReportProgress))
                {
                    info.Cancelled = true;
                }
            });
        }

        private bool GitMerge(GitMergeState state, [NotNull] System.Action<long, long> reportProgress)
        {
            // Dispatches to the merge operation for the repository's version control system and
            // passes the step's progress callback through.
            if (versionControlManager.GetOperation<IMergeOperation>(state.Repository.VersionControlSystem)
                                     .Execute(new MergeRequest(state, false, reportProgress))
                                     .IsError(out var mergeError)
            )
            {
                state.ProcessError = new VersionControlErrorContainer(mergeError, ErrorSeverity.Error);
                return false;
            }
            return true;
        }

        private void AddReverseGitMergeStep(IProcess process, GitMergeState state)
        {
            process.AddStep(Resources.MergeChangesStepTitle, false, info =>
            {
                info.ReportMessage(Resources.MergeChangesStepDescription);
                if (!ReverseGitMerge(state))
                {
                    info.Cancelled = true;
                }
            });
        }

        private bool ReverseGitMerge(GitMergeState state)
        {
            // A reverse merge undoes one commit, so a missing Revision throws ArgumentException
            // instead of cancelling the step.
            if (!state.Revision.TryGetValue(out var commitHash))
            {
                throw new System.ArgumentException("Revision should have a value.");
            }

            var revertResult = versionControlManager.GetOperation<IRevertCommitOperation>(state.Repository.VersionControlSystem)
                                                    .Execute(new RevertCommitRequest(state.ProjectFilePath, state.ProjectDirectory, commitHash));
            if(revertResult.IsError(out var revertError))
            {
                state.ProcessError = new VersionControlErrorContainer(revertError, ErrorSeverity.Error);
                return false;
            }

            // A conflicted revert still returns true so that later steps run. The project file is
            // flagged and its conflict details are loaded into the state.
            if (revertResult.OkValue == CommitRevertResult.Conflicted)
            {
                state.SetIsProjectFileConflicted(true);
                var fileConflictInfoResult = versionControlManager.GetOperation<IGetMprConflictInfoOperation>(state.Repository.VersionControlSystem)
                                                                  .Execute(state.ProjectFilePath);
                if (fileConflictInfoResult.Successful)
                {
                    state.SetConflictedFilePaths(fileConflictInfoResult.Value);
                    return true;
                }
                // If the conflict details cannot be loaded, the step is cancelled with that error
                // message.
                state.ProcessError = new VersionControlErrorContainer(fileConflictInfoResult.ErrorMessage, ErrorSeverity.Error);
                return false;
            }

            // Any other successful revert result needs no extra state.
            return true;
        }
    }
}
