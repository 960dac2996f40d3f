/*
 * Supplies version control systems: the available ones as a read-only list, one by its concrete
 * type through Get, and a default.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl;

public interface IVersionControlSystemProvider
{
    IReadOnlyList<IVersionControlSystem> AvailableSystems { get; }
    TVersionControlSystemType Get<TVersionControlSystemType>() where TVersionControlSystemType : IVersionControlSystem;
    IVersionControlSystem GetDefaultSystem();
}
