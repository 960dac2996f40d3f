using System;

namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// Flags combine; for example 1 | 2 = 3 means both outgoing and incoming commits.
    /// </summary>
    [Flags]
    public enum GitRepositorySynchronizationStatus
    {
        /// <summary>
        /// Zero means no flag set, so test it with equality, not HasFlag.
        /// </summary>
        Synchronized = 0,
        OutgoingCommits = 1,
        IncomingCommits = 2,
        UncommittedChanges = 4
    }
}
