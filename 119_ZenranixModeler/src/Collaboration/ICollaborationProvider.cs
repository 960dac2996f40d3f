/*
 * Contract for the collaboration service around a project branch. It reads project info, branch
 * state and working copy status, turns collaboration on or off, parks an outdated working copy,
 * and runs the same start, finish and cancel commit sequence as the committer. Separate checks
 * report whether collaboration applies to one project, any of several projects, or a branch.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationProvider
    {
        /// <summary>
        /// Raised with the new enabled state as the bool argument.
        /// </summary>
        event Action<bool> CollaborationStatusChanged;

        Result<CollaborationProjectInfo> RetrieveProjectInfo();

        IRequestResult TryReadBranch(string sprintrProjectId, string branchName);
        IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName);
        void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);
        void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker);

        IRequestResult TrySetCollaboration(bool enable, string sprintrProjectId, string branchName);

        Result<WorkingCopyStatus> RetrieveWorkingCopyStatus(
            string sprintrProjectId,
            string branchFullName);

        IRequestResult<string> ParkOutdatedWorkingCopy(string sprintrProjectId,
            string branchName);

        /// <summary>
        /// The project argument defaults to null, so callers can omit it.
        /// </summary>
        bool IsCollaborationEnabled(ISprintrProject sprintrProject = null);
        bool IsCollaborationEnabledForAnyProject(IEnumerable<ISprintrProject> knownProjects);
        bool IsCollaborationBranch(IProject project);
    }
}
