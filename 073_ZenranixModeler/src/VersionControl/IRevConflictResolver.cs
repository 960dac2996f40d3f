using Zenranix.Modeler.VersionControl.Status;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Conflict resolution per storage unit; IFileRevConflictResolver is the matching contract for
    /// plain files. Mine keeps local changes and Theirs takes the committed repository revision, as
    /// in ConflictResolutionType. The source records who asked.
    /// </summary>
    public interface IRevConflictResolver
    {
        /// <summary>
        /// Occurs when a conflict has been resolved
        /// </summary>
        event Action ConflictResolved;

        /// <summary>
        /// Fix one or more conflicted units by using local changes
        /// </summary>
        /// <param name="unitStatusItems">The status items defining the conflicted units</param>
        /// <param name="source">The source that is requesting the operation</param>
        void ResolveUsingMine(IEnumerable<UnitStatusItem>  unitStatusItems, RevOperationSource source);
        
        /// <summary>
        /// Update one or more conflicted units to the revision in which they were committed in the repository
        /// </summary>
        /// <param name="unitStatusItems">The status items defining the conflicted units</param>
        /// <param name="source">The source that is requesting the operation</param>
        void ResolveUsingTheirs(IEnumerable<UnitStatusItem> unitStatusItems, RevOperationSource source);
    }
}
