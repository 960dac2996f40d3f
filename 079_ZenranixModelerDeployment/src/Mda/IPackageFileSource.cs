/*
 * Contract that yields the package entries to include for a given project.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Mda
{
    [RegisterAll]
    public interface IPackageFileSource
    {
        IEnumerable<PackageEntry> GetPackageEntries(IProject project);
    }
}
