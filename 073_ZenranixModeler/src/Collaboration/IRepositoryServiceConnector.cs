/*
 * Low-level calls to the repository service. Most calls hand back a server task id through taskId,
 * which GetTaskStatus then looks up as a status envelope. Branch listing and keep-alive return
 * directly. Reading a branch and starting a commit report a Result, and the others report a bool.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Collaboration
{
    public interface IRepositoryServiceConnector
    {
        bool TryGetCollaborationBranches(out RepositoryBranchesEnvelope branchesEnvelope);

        Result TryReadBranch(string projectId, string branchName, out long taskId);

        bool TryFinishCommit(string projectId, string branchName, string keepAliveToken, out long taskId);

        bool TryCancelCommit(string projectId, string branchName, string keepAliveToken, out long taskId);

        Result StartCommit(string projectId, string branchName, out long taskId);

        bool GetTaskStatus(long taskId, out TaskStatusEnvelope taskStatusEnvelope);

        bool TrySetCollaboration(bool enable, string projectId, string branchName, out long taskId);

        bool TryCheckWorkingCopyOutdated(string projectId, string branchName, out long taskId);

        bool TryParkOutdatedWorkingCopy(string projectId, string branchName, out long taskId);

        bool TrySendKeepAliveRequest(string keepAliveToken);
    }
}
