/*
 * Lists the immediate subdirectories of the project's deployment directory as package entries,
 * skipping a fixed set of folder names. Each remaining folder is packaged whole under its own
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Mda;

[Service]
public class CorePackageFileSource : IPackageFileSource
{
    private readonly IFileSystem fileSystem;

    /// <summary>
    /// Compared by exact, case-sensitive match against top-level folder names only.
    /// </summary>
    private static readonly List<string> packageExcludeList = ["data", "run", "log", ".gradle", "build"];

    public CorePackageFileSource(IFileSystem fileSystem) => this.fileSystem = fileSystem;

    public IEnumerable<PackageEntry> GetPackageEntries(IProject project)
    {
        IEnumerable<string> deploymentDirectories = fileSystem.GetDirectories(project.DeploymentDir)
            .Select(Path.GetFileName)
            .Where(dir => !packageExcludeList.Contains(dir))
            .ThrowIfNull();

        foreach (string directory in deploymentDirectories)
        {
            // Source path and package path are the same relative name, so folder "model" becomes
            // entry "model", marked as a directory.
            yield return new PackageEntry(directory, true, directory);
        }
    }
}
