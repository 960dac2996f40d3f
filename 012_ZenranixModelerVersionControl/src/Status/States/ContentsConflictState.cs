/*
 * Conflict state with no resolved predicate, so its grid's resolved column stays empty for every
 * row.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal class ContentsConflictState : ConflictState
    {
        public ContentsConflictState(
            ConflictsSummary conflictsSummary, 
            IStorageUnit storageUnit) :
                base(conflictsSummary, storageUnit, Option.None)
        {
        }
    }
}
