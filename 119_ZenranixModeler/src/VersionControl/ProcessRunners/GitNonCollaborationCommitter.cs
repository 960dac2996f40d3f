/*
 * Adds the commit steps for a Git project without collaboration: the working copy is checked,
 * local changes are committed, a push is added only when PushKind isn't None, and the status cache
 * is refreshed. Unlike the collaboration committer, it starts and finishes no branch commit and
 * runs no update before pushing.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    public class GitNonCollaborationCommitter : ICommitter
    {
        private readonly ICommitWorker commitWorker;
        private readonly IStatusCacheManager statusCacheManager;

        public GitNonCollaborationCommitter(ICommitWorker commitWorker, IStatusCacheManager statusCacheManager)
        {
            this.commitWorker = commitWorker;
            this.statusCacheManager = statusCacheManager;
        }

        public void AddSteps(IProject project, IProcess process, CommitState state)
        {
            new CheckWorkingCopyStep().Add(project, process, state, commitWorker);
            new CommitLocalChangesStep().Add(project, process, state, commitWorker);

            if (state.PushKind != PushKind.None)
            {
                new PushToRepositoryStep().Add(project, process, state, commitWorker);
            }

            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
