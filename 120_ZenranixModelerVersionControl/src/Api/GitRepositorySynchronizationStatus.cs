/*
 * Flags for how a repository differs from its remote. Values combine bitwise, so outgoing plus
 * incoming commits gives 3, which Diverged names.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Api
{
    [Flags]
    public enum GitRepositorySynchronizationStatus
    {
        Synchronized = 0,
        OutgoingCommits = 1,
        IncomingCommits = 2,
        UncommittedChanges = 4,

        // the names the status check and the prerequisite checks use
        None = Synchronized,
        Normal = Synchronized,
        LocalChanges = OutgoingCommits,
        UpstreamChanges = IncomingCommits,
        /// <summary>
        /// RemoteAhead and UpstreamChanges are both 2, the same flag as IncomingCommits.
        /// </summary>
        RemoteAhead = IncomingCommits,
        PossibleConflictWithUpstream = UncommittedChanges,
        Diverged = OutgoingCommits | IncomingCommits
    }
}
