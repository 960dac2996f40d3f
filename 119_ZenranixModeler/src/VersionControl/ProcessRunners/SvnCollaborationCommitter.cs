/*
 * Adds the commit steps for an Svn project with collaboration enabled. A branch commit is started,
 * the working copy is checked, the Svn collaboration update runs, the changes are committed to the
 * repository, the branch commit is finished, and the status cache is refreshed. There is no local
 * commit and no push step, because an Svn commit goes to the repository directly.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    public class SvnCollaborationCommitter : ICommitter
    {
        private readonly ICommitWorker commitWorker;
        private readonly IStatusCacheManager statusCacheManager;

        public SvnCollaborationCommitter(ICommitWorker commitWorker, IStatusCacheManager statusCacheManager)
        {
            this.commitWorker = commitWorker;
            this.statusCacheManager = statusCacheManager;
        }

        public void AddSteps(IProject project, IProcess process, CommitState state)
        {
            new StartBranchCommitStep().Add(project, process, state, commitWorker);
            new CheckWorkingCopyStep().Add(project, process, state, commitWorker);
            new SvnCollaborationUpdateStep().Add(project, process, state, commitWorker);
            new CommitToRepositoryStep().Add(project, process, state, commitWorker);
            new FinishBranchCommitStep().Add(project, process, state, commitWorker);

            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
