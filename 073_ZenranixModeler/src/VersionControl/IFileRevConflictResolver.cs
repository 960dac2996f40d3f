using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// File-level counterpart of IRevConflictResolver, taking FileStatusItem instead of UnitStatusItem.
/// ConflictResolved has the same meaning here, and both methods take a RevOperationSource.
/// </summary>
public interface IFileRevConflictResolver
{
    /// <summary>
    /// Occurs when a conflict has been resolved
    /// </summary>
    event Action ConflictResolved;

    /// <summary>
    /// Fix one or more conflicted file changes by using local changes
    /// </summary>
    /// <param name="fileStatusItems">The status items defining the conflicted files</param>
    /// <param name="source">The source that is requesting the operation</param>
    void ResolveUsingMine(IEnumerable<FileStatusItem> fileStatusItems, RevOperationSource source);

    /// <summary>
    /// Update one or more conflicted files to the revision in which they were committed in the repository
    /// </summary>
    /// <param name="unitStatusItems">The status items defining the conflicted files</param>
    /// <param name="source">The origin of the operation</param>
    void ResolveUsingTheirs(IEnumerable<FileStatusItem> unitStatusItems, RevOperationSource source);
}
