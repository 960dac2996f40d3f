/*
 * Identifies a Git remote by its URI. Two instances are equal only when they have exactly the same
 * runtime type and equal RemoteUri values. The hash code comes from the same URI, which keeps
 * equality and hashing consistent in dictionaries and sets.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
    internal class GitRepository : IRemoteRepository
    {
        public GitRepository(Uri remoteEndPoint)
        {
            // Rejecting null here lets Equals and GetHashCode use RemoteUri without null checks.
            RemoteUri = remoteEndPoint ?? throw new ArgumentNullException(nameof(remoteEndPoint));
        }

        public Uri RemoteUri { get; }

        public VersionControlSystem VersionControlSystem => VersionControlSystem.Git;

        private bool Equals(GitRepository other)
        {
            return RemoteUri.Equals(other.RemoteUri);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() == GetType() && Equals((GitRepository)obj);
        }

        public override int GetHashCode()
        {
            return RemoteUri.GetHashCode();
        }
    }
}
