/*
 * Conflict state built with a resolved-conflict predicate, so the grid's resolved column shows a
 * check for each conflict row the predicate accepts for this unit's ID.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal class ConflictResolutionState : ConflictState
    {
        public ConflictResolutionState(
            ConflictsSummary conflictsSummary,
            IStorageUnit storageUnit,
            Func<Guid, Conflict, bool> conflictResolvedPredicate) :
                base(conflictsSummary, storageUnit, conflictResolvedPredicate)
        {
        }
    }
}
