/*
 * Snapshot of a working copy check. It records the file changes found, whether an update is
 * needed, the level of local commit support, and whether the check ran offline.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public sealed class WorkingCopyCheckResult
    {
        public WorkingCopyCheckResult(IEnumerable<FileChange> fileChanges, bool isUpdateNecessary, LocalCommitSupport localCommitSupport, bool isOffline)
        {
            // The changes are copied into a new list at construction. Later changes to the source
            // sequence do not affect this result, and a null sequence throws.
            FileChanges = fileChanges.ToList();
            IsUpdateNecessary = isUpdateNecessary;
            LocalCommitSupport = localCommitSupport;
            IsOffline = isOffline;
        }

        public IReadOnlyList<FileChange> FileChanges { get; }
        public bool IsUpdateNecessary { get; }
        public LocalCommitSupport LocalCommitSupport { get; }
        public bool IsOffline { get; }

        /// <summary>
        /// The older commit workflow asks only whether a commit can be made locally, without an update first.
        /// </summary>
        public bool CanCommitLocally => LocalCommitSupport is LocalCommitSupport.ChoiceAvailable or LocalCommitSupport.LocalCommitOnly;
    }
}
