/*
 * Sets up and lists a project's library and resource folders, and signals a project file change
 * when a project opens. It derives from FileSystemPluginBase, so every member it does not override
 * keeps the neutral default from that base, including weight 0 and successful module validation.
 */
namespace Zenranix.Modeler.Main.FileSystems;

using System.IO;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

[Service]
class CoreFileSystemPlugin : FileSystemPluginBase
{
    readonly IProjectManager projectManager;
    readonly IFileSystem fileSystem;

    public CoreFileSystemPlugin(IProjectManager projectManager, IFileSystem fileSystem)
    {
        this.projectManager = projectManager;
        this.fileSystem = fileSystem;
    }

    public override void CreateFileSystemStructure(IProject project)
    {
        // Both locations are resolved against the project and then normalized through
        // DirectoryInfo.FullName before the directories are created.
        this.fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetUserLibDirectory())).FullName);
        this.fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetResourcesDirectory())).FullName);
    }

    public override IEnumerable<string> GetProjectFiles(IProject project)
    {
        string projectFolder = project.ProjectDir;

        var list = new List<string>();
        // The "resources" files are collected first and the "userlib" files are appended to the
        // same list, so resource paths come before library paths in the result.
        DependencyUtil.CollectFiles(Path.Combine(projectFolder, "resources"), list, projectFolder);
        DependencyUtil.CollectFiles(Path.Combine(projectFolder, "userlib"), list, projectFolder);
        return list;
    }

    public override bool Synchronize(IProject project, SynchronizeMode mode)
    {
        // Any mode that includes project open raises a project file change. The result is always
        // true.
        if (mode.HasFlag(SynchronizeMode.ProjectOpen))
            this.projectManager.RaiseProjectFileChanged((Zenranix.Modeler.Utility.Progress.IProgressInfo)null);

        return true;
    }
}
