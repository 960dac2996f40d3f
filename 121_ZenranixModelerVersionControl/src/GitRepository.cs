/*
 * Identifies a remote repository by its URI. Two instances are equal when they have the same
 * runtime type and Uri.Equals holds for their RemoteUri values, whatever their
 * VersionControlSystem.
 */
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal class GitRepository : IRemoteRepository
    {
        public GitRepository(IVersionControlSystem system, Uri remoteEndPoint)
        {
            VersionControlSystem = system;
            // Rejecting a null URI here keeps Equals and GetHashCode from dereferencing null;
            // system is not checked.
            RemoteUri = remoteEndPoint ?? throw new ArgumentNullException(nameof(remoteEndPoint));
        }

        public Uri RemoteUri { get; }
        public IVersionControlSystem VersionControlSystem { get; }

        private bool Equals(GitRepository other)
        {
            return RemoteUri.Equals(other.RemoteUri);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type check makes a subclass instance unequal to a GitRepository with the
            // same URI.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GitRepository)obj);
        }

        public override int GetHashCode()
        {
            return RemoteUri.GetHashCode();
        }
    }
}
