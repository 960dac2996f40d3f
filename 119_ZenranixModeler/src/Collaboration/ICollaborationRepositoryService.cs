/*
 * Declares the calls made against a collaboration repository service. Seven of its ten members
 * start a server-side task and return that task's id through an out parameter. GetTaskStatus takes
 * such an id and returns a status envelope. Finishing or cancelling a commit and sending a
 * keep-alive all take a keep-alive token.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationRepositoryService
    {
        bool TryGetCollaborationBranches(out RepositoryBranchesEnvelope branchesEnvelope);
        /// <summary>
        /// This member and StartCommit report failure as a Result, while most of the other members
        /// return a bool.
        /// </summary>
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
