using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    /// Parks an outdated working copy on the Team Server through the collaboration provider: the
    /// server moves its changes to a new branch and hands back that branch's name, which the
    /// caller then merges. A failure is shown to the user.
    /// </summary>
    [Service]
    public class OutdatedWorkingCopyHandler : IOutdatedWorkingCopyHandler
    {
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IDialogs dialogs;

        public OutdatedWorkingCopyHandler(ICollaborationProvider collaborationProvider, IDialogs dialogs)
        {
            this.collaborationProvider = collaborationProvider;
            this.dialogs = dialogs;
        }

        public bool ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName, out string parkedBranchName)
        {
            var result = collaborationProvider.ParkOutdatedWorkingCopy(sprintrProjectId, branchName);
            // An empty name is a success in which the server created no parking branch: nothing to merge.
            if (result.IsSuccess(out parkedBranchName))
            {
                return !string.IsNullOrEmpty(parkedBranchName);
            }

            parkedBranchName = string.Empty;
            if (result.IsErrorOrFailure(out var message) || result.IsServiceUnavailable(out message))
            {
                dialogs.Error(message);
            }
            return false;
        }
    }
}
