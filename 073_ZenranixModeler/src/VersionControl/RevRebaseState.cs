/*
 * Tracks rebase progress on top of the shared conflict state: the status, the step counters, the
 * current step's SHA and commit message, and the conflict count. Reset clears the progress.
 * HasChanged compares this state with a newer snapshot so callers can tell when the progress moved
 * on.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class RevRebaseState : RevCheckConflictState, IRebaseState, IShortRebaseState
    {
        public RevRebaseState(Core.IProject project) : base(project)
        {
            Status = Option.None;
        }

        public Option<RebaseStatus> Status { get; set; }
        public CommitState CommitState { get; set; }
        public bool IsAborting { get; set; }
        public string HeadName { get; set; }
        public long TotalStepCount { get; set; }
        public long CurrentStepIndex { get; set; }
        public string CurrentStepSHA { get; set; }
        public string CurrentCommitMessage { get; set; }
        public int ConflictsCount { get; set; }

        public void Reset()
        {
            Status = Option.None;
            TotalStepCount = 0;
            CurrentStepIndex = 0;
            // Reset leaves ConflictsCount, CommitState, IsAborting and HeadName untouched.
            CurrentStepSHA = string.Empty;
            CurrentCommitMessage = string.Empty;
        }

        /// <summary>
        /// CommitState, IsAborting and HeadName are not compared, so a change to only those reports
        /// no change.
        /// </summary>
        public bool HasChanged(IRebaseState newRebaseState)
        {
            return !Status.Equals(newRebaseState.Status) ||
                   CurrentStepIndex != newRebaseState.CurrentStepIndex ||
                   CurrentCommitMessage != newRebaseState.CurrentCommitMessage ||
                   TotalStepCount != newRebaseState.TotalStepCount ||
                   CurrentStepSHA != newRebaseState.CurrentStepSHA ||
                   ConflictsCount != newRebaseState.ConflictsCount;
        }
    }
}
