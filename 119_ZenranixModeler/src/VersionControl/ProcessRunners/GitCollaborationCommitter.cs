/*
 * Adds the commit steps for a Git project with collaboration enabled. In order: a branch commit is
 * started, the working copy is checked, local changes are committed, the Git collaboration update
 * runs, an optional push is made, the branch commit is finished, and the status cache is refreshed
 * last.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    public class GitCollaborationCommitter : ICommitter
    {
        private readonly ICommitWorker commitWorker;
        private readonly IStatusCacheManager statusCacheManager;

        public GitCollaborationCommitter(ICommitWorker commitWorker, IStatusCacheManager statusCacheManager)
        {
            this.commitWorker = commitWorker;
            this.statusCacheManager = statusCacheManager;
        }

        public void AddSteps(IProject project, IProcess process, CommitState state)
        {
            new StartBranchCommitStep().Add(project, process, state, commitWorker);
            new CheckWorkingCopyStep().Add(project, process, state, commitWorker);
            new CommitLocalChangesStep().Add(project, process, state, commitWorker);

            new GitCollaborationUpdateStep().Add(project, process, state, commitWorker);

            // No push step is added when PushKind is None, so the commit stays in the local
            // repository.
            if (state.PushKind != PushKind.None)
            {
                new PushToRepositoryStep().Add(project, process, state, commitWorker);
            }

            new FinishBranchCommitStep().Add(project, process, state, commitWorker);

            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
