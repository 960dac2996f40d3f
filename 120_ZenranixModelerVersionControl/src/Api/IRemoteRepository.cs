/*
 * Describes a remote repository by its URI and its owning version control system.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Api
{
    public interface IRemoteRepository
    {
        Uri RemoteUri { get; }

        IVersionControlSystem VersionControlSystem { get; }
    }
}
