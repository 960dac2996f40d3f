/*
 * Commit contract. StartCommit returns a tracker, and FinishCommit or CancelCommit take that
 * tracker back for the same project and branch.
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
