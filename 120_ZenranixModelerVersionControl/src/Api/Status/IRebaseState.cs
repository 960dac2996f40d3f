/*
 * Describes a rebase. The short form holds the head name, step count, current step index, SHA and
 * message. The full form adds conflict data, an abort flag, a conflict count and an optional
 * status, along with Reset and a change check against another state.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public interface IShortRebaseState
    {
        string HeadName { get; set; }
        long TotalStepCount { get; set; }
        long CurrentStepIndex { get; set; }
        string CurrentStepSHA { get; set; }
        string CurrentCommitMessage { get; set; }
    }
    
    public interface IRebaseState : IShortRebaseState, ICheckConflictState
    {
        bool IsAborting { get; set; }
        int ConflictsCount { get; set; }
        Option<RebaseStatus> Status { get; set; }
        void Reset();
        bool HasChanged(IRebaseState newRebaseState);
    }
}
