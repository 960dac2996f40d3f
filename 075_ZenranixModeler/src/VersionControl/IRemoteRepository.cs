/*
 * Describes a remote repository by its URI and the version control system it runs.
 */
using Zenranix.Modeler.Core.VersionControl;
using System;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRemoteRepository
    {
        Uri RemoteUri { get; }
        VersionControlSystem VersionControlSystem { get; }
    }
}
