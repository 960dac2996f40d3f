/*
 * Contract, identified by a Key, that names the paths to include for a project and judges file
 * changes. It decides whether the running project can be updated and whether the project jar is up
 * to date.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    [RegisterAll]
    public interface IFileSystemMonitor
    {
        string Key { get; }

        IEnumerable<string> GetPathsToInclude(IProject project);

        bool CanUpdateRunningProject(IProject project, IEnumerable<string> fileChanges);

        bool IsProjectJarUpToDate(IProject project, IEnumerable<string> fileChanges);
    }
}
