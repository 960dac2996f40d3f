/*
 * Tracks a conflict resolution session for each merging document ID.
 * SwitchToConflictResolutionMode opens a session: it wraps the current contents-conflict state in
 * a ConflictResolutionState, collects the distinct conflicts and converts the document into an
 * accepted object. AddResolvedConflict and IsConflictResolved then share that session's resolved
 * list, and ExitConflictResolutionMode closes the session and hands back the state that was active
 * before it. The other lookups use the dictionary indexer, so they throw KeyNotFoundException
 * unless a session was opened for that ID first; only TryGetConflictResolutionState and
 * IsConflictResolved tolerate a missing entry.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.VersionControl.Status.States;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    [Service]
    internal class ConflictResolutionManager : IConflictResolutionManager
    {
        /// <summary>
        /// Holds one session: the new and previous states, the conflicts to resolve, those resolved
        /// so far and the contents captured on entry.
        /// </summary>
        private sealed class ConflictResolutionInfo
        {
            public ConflictResolutionState ConflictResolutionState;
            public ContentsConflictState PreviousState;
            public IReadOnlyList<Conflict> Conflicts;
            public UndoAwareList<Conflict> ResolvedConflicts;
            public MprObject AcceptedObject;
        }

        /// <summary>
        /// Keyed by IDocument.ID, so there is at most one session per document; switching again for
        /// the same ID replaces the existing entry.
        /// </summary>
        private readonly Dictionary<Guid, ConflictResolutionInfo> conflictResolutionRegistry;

        public ConflictResolutionManager()
        {
            conflictResolutionRegistry =
                new Dictionary<Guid, ConflictResolutionInfo>();
        }

        public ConflictResolutionState SwitchToConflictResolutionMode(IDocument mergingDocument,
            ContentsConflictState currentState)
        {
            // IsConflictResolved is passed as a callback, so the new state can ask this manager
            // which conflicts are already resolved.
            var newState = new ConflictResolutionState(currentState.ConflictsSummary,
                currentState.Unit,
                IsConflictResolved);

            // Several rows can point to the same conflict, and Distinct keeps each one once; for
            // example, three rows over two conflicts yield two entries.
            var conflicts = currentState.ConflictsSummary.ConflictRows
                .Select(row => row.Conflict)
                .Distinct()
                .ToList();

            // The accepted object is converted from the document when the session opens, and
            // GetContentsInAcceptedState returns that same reference until the session ends.
            conflictResolutionRegistry[mergingDocument.ID] = new ConflictResolutionInfo
            {
                ConflictResolutionState = newState,
                PreviousState = currentState,
                Conflicts = conflicts,
                ResolvedConflicts = new UndoAwareList<Conflict>(mergingDocument, false),
                AcceptedObject = Storage.Mpr.MprObjectConverter.FromStorageUnit(mergingDocument)
            };

            return newState;
        }

        public bool TryGetConflictResolutionState(Guid documentID, out ConflictResolutionState conflictResolutionState)
        {
            if (conflictResolutionRegistry.TryGetValue(documentID, out var info))
            {
                conflictResolutionState = info.ConflictResolutionState;
                return true;
            }

            conflictResolutionState = null;
            return false;
        }

        public void AddResolvedConflict(Guid documentID, Conflict conflict)
        {
            conflictResolutionRegistry[documentID].ResolvedConflicts.Add(conflict);
        }

        public bool IsConflictResolved(Guid documentID, Conflict conflict)
        {
            // Returns false instead of throwing when no session exists for the ID or its resolved
            // list is null.
            return conflictResolutionRegistry.TryGetValue(documentID, out var info) &&
                   (info.ResolvedConflicts?.Contains(conflict) ?? false);
        }

        public IEnumerable<Conflict> GetUnresolvedConflicts(Guid documentID)
        {
            var conflictResolutionInfo = conflictResolutionRegistry[documentID];
            // Except is deferred and keeps the order of Conflicts, so the result reflects the
            // resolved list as it stands when enumeration starts.
            return conflictResolutionInfo.Conflicts
                .Except(conflictResolutionInfo.ResolvedConflicts);
        }

        public MprObject GetContentsInAcceptedState(Guid documentID)
        {
            return conflictResolutionRegistry[documentID].AcceptedObject;
        }

        public ContentsConflictState ExitConflictResolutionMode(Guid documentID)
        {
            // The entry is removed before returning, so later indexer-based calls with this ID
            // throw until a new session is opened.
            var info = conflictResolutionRegistry[documentID];
            conflictResolutionRegistry.Remove(documentID);

            return info.PreviousState;
        }
    }
}
