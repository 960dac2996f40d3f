/*
 * Contract for a commit against a collaboration project branch: StartCommit returns a tracker,
 * which is passed back to FinishCommit or CancelCommit for the same project and branch.
 */
using Zenranix.Modeler.Collaboration.Results;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationCommitter
    {
        IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName);

        void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);

        void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);
    }
}
