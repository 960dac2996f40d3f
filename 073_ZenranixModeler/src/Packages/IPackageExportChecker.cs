/*
 * Marked RegisterAll. Each checker, named by SourceName, lists the actions with missing files in a
 * module or says whether any exist.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Packages
{
    [RegisterAll]
    public interface IPackageExportChecker
    {
        IEnumerable<string> GetActionsWithMissingFiles(IProject project, IModule module);

        bool HasMissingFiles(IProject project, IModule module);

        string SourceName { get; }
    }
}
