/*
 * Adds the commit steps for an Svn project without collaboration: the working copy is checked, the
 * changes are committed to the repository, and the status cache is refreshed. It is the shortest
 * committer here, with no branch start or finish, no update and no push step, and it never reads
 * PushKind.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    public class SvnNonCollaborationCommitter : ICommitter
    {
        private readonly ICommitWorker commitWorker;
        private readonly IStatusCacheManager statusCacheManager;

        public SvnNonCollaborationCommitter(ICommitWorker commitWorker, IStatusCacheManager statusCacheManager)
        {
            this.commitWorker = commitWorker;
            this.statusCacheManager = statusCacheManager;
        }

        public void AddSteps(IProject project, IProcess process, CommitState state)
        {
            new CheckWorkingCopyStep().Add(project, process, state, commitWorker);
            new CommitToRepositoryStep().Add(project, process, state, commitWorker);

            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
