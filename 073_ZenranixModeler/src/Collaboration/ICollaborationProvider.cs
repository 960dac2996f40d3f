/*
 * Collaboration features as the rest of the modeler sees them. They cover fetching project branch
 * info, reading a branch, and a commit that starts and then finishes or cancels with the returned
 * tracker. They also turn collaboration on or off for a branch, check and park an outdated working
 * copy, and ask whether collaboration is enabled. CollaborationStatusChanged publishes a boolean.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationProvider
    {
        event Action<bool> CollaborationStatusChanged;
        Result<CollaborationProjectInfo> RetrieveProjectInfo();
        IRequestResult TryReadBranch(string sprintrProjectId, string branchName);
        IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName);
        void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);
        void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);
        IRequestResult TrySetCollaboration(bool enable, string sprintrProjectId, string branchName);
        /// <summary>
        /// This member takes a full branch name, while the others take a plain branch name.
        /// </summary>
        Result<WorkingCopyStatus> RetrieveWorkingCopyStatus(string sprintrProjectId, string branchFullName);
        IRequestResult<string> ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName);
        bool IsCollaborationEnabled(ISprintrProject sprintrProject = null);
        bool IsCollaborationEnabledForAnyProject(IEnumerable<ISprintrProject> knownProjects);
        bool IsCollaborationBranch(IProject project);
    }
}
