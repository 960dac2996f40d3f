/*
 * Tracks conflict resolution per document. SwitchToConflictResolutionMode takes a merging document
 * and its contents conflict state and returns a resolution state. That state can then be looked up
 * by document ID, extended with resolved conflicts and queried for unresolved ones.
 * ExitConflictResolutionMode hands back a contents conflict state.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Status.States;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    internal interface IConflictResolutionManager
    {
        ConflictResolutionState SwitchToConflictResolutionMode(IDocument mergingDocument, ContentsConflictState currentState);
        bool TryGetConflictResolutionState(Guid documentID, out ConflictResolutionState conflictResolutionState);
        void AddResolvedConflict(Guid documentID, Conflict conflict);
        bool IsConflictResolved(Guid documentID, Conflict conflict);
        IEnumerable<Conflict> GetUnresolvedConflicts(Guid documentID);
        MprObject GetContentsInAcceptedState(Guid documentID);
        ContentsConflictState ExitConflictResolutionMode(Guid documentID);
    }
}
