/*
 * Service that holds every registered version control system and looks one up, either by type or
 * as the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl
{
    [Service]
    public class VersionControlSystemProvider : IVersionControlSystemProvider
    {
        public VersionControlSystemProvider(IEnumerable<IVersionControlSystem> versionControlSystems)
        {
            // The injected sequence is turned into a list once, so every lookup works on the same
            // fixed list.
            AvailableSystems = versionControlSystems.ToList();
        }

        public IReadOnlyList<IVersionControlSystem> AvailableSystems { get; }

        public TVersionControlSystemType Get<TVersionControlSystemType>() where TVersionControlSystemType : IVersionControlSystem
        {
            // Returns the first system of the requested type in the list's order. If none matches,
            // it throws an Exception naming the type's full name.
            return (TVersionControlSystemType)
                   (AvailableSystems.FirstOrDefault(s => s is TVersionControlSystemType) ??
                    throw new Exception("Requested version control system not found: " + typeof(TVersionControlSystemType).FullName));
        }

        public IVersionControlSystem GetDefaultSystem()
        {
            // Single throws when no system has IsDefault set, and also when more than one does, so
            // exactly one system must be the default.
            return AvailableSystems.Single(s => s.IsDefault);
        }
    }
}
