/*
 * Watches the project's modules folder and reports that a change to any .mxmodule file blocks
 * updating the running project and marks the project jar as out of date. Changes to other files in
 * that folder affect neither answer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Local.Optimizations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules;

[Service]
public class ProtectedModuleFileSystemMonitor : IFileSystemMonitor
{
    public string Key => "ProtectedModules";

    public IEnumerable<string> GetPathsToInclude(IProject project)
    {
        return [Path.Combine(project.ProjectDir, "modules")];
    }

    public bool CanUpdateRunningProject(IProject project, IEnumerable<string> fileChanges)
    {
        return !AnyChangedProtectedModulePackages(fileChanges);
    }

    public bool IsProjectJarUpToDate(IProject project, IEnumerable<string> fileChanges)
    {
        return !AnyChangedProtectedModulePackages(fileChanges);
    }

    private static bool AnyChangedProtectedModulePackages(IEnumerable<string> fileChanges)
    {
        // The extension is compared with ==, which is case-sensitive: a change to
        // "Charts.MXMODULE" does not count as a package change.
        return fileChanges.Any(c => Path.GetExtension(c) == ".mxmodule");
    }
}
