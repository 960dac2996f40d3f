/*
 * Ties modules and projects to the ML source directory. Project setup creates that directory, each
 * module maps to a lowercased subdirectory of it, and module and project file lists come from
 * walking those directories on disk.
 */
namespace Zenranix.Modeler.ObleVio.MLKit;

using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.ObleVio.MLKit.Deployment;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;

[Service]
internal class MLKitFileSystemPlugin : FileSystemPluginBase
{
    private readonly IFileSystem fileSystem;

    public MLKitFileSystemPlugin(IFileSystem fileSystem, IOptionProvider optionProvider)
    {
        this.fileSystem = fileSystem;
    }

    public override void CreateFileSystemStructure(IProject project)
    {
        // ToAbsolutePath resolves the ML source directory name against the project, and FullName
        // normalizes the path before the directory is created.
        var projectPath = ProjectUtil.ToAbsolutePath(project, MlKitLocations.GetMLSourceDirectoryName());
        fileSystem.CreateDirectory(new DirectoryInfo(projectPath).FullName);
    }

    public override IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module)
    {
        // An empty directory option yields no files.
        return GetModuleDirectory(module.Name).Select(d =>
        {
            var directoryPath = Path.Combine(projectDir, d);
            // Each file found is wrapped as a package file read from disk; the directory searched
            // is projectDir joined with the relative module directory.
            return DependencyUtil.CollectFiles(directoryPath, projectDir).Select(filePath => (PackageFileBase)new PackageFileFromDisk(filePath));

        }).ValueOrElse(() => Array.Empty<PackageFileBase>());
    }

    public override Option<string> GetModuleDirectory(string moduleName)
    {
        // The module name is lowercased, so modules named MyModule and mymodule share one
        // directory; the string converts implicitly to an Option that holds a value.
        return Path.Combine(MlKitLocations.GetMLSourceDirectoryName(), moduleName.ToLowerInvariant());
    }

    public override IEnumerable<string> GetProjectFiles(IProject project)
    {
        var projectDir = project.ProjectDir;
        var result = new List<string>();
        DependencyUtil.CollectFiles(Path.Combine(projectDir, MlKitLocations.GetMLSourceDirectoryName()), result, projectDir);
        return result;
    }
}
