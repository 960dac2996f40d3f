/*
 * Exports a whole project as a package. The target folder is allowed in the file system, plugins
 * synchronize the project, every plugin adds its project files to a project manifest, a data
 * snapshot is optionally added, and the packager writes the archive. In every outcome the allowed
 * path is removed again and a freshly made snapshot is deleted.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Packages;

[Service]
internal class ProjectPackageExporter : IProjectPackageExporter
{
    private readonly IFileSystem fileSystem;
    private readonly IRevSnapshotter snapshotter;
    private readonly IPackager packager;
    private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

    public ProjectPackageExporter(
        IFileSystem fileSystem,
        IRevSnapshotter snapshotter,
        IPackager packager,
        IFileSystemPluginRegistry fileSystemPluginRegistry)
    {
        this.fileSystem = fileSystem;
        this.snapshotter = snapshotter;
        this.packager = packager;
        this.fileSystemPluginRegistry = fileSystemPluginRegistry;
    }

    public Result Export(IProject project, string packageFilePath, DataSnapshotType dataSnapshotType, IProgressInfo? info = null)
    {
        var snapshotFilePath = Option.Empty<string>();
        // ThrowIfNull rejects a root path, for which GetDirectoryName has no parent to return.
        var directoryToWhiteList = Path.GetDirectoryName(packageFilePath).ThrowIfNull();

        try
        {
            this.fileSystem.AddAllowedPath(directoryToWhiteList);

            // Without progress info the synchronization also runs headless.
            var synchronizeMode = info == null ?
                SynchronizeMode.ProjectExport | SynchronizeMode.Headless :
                SynchronizeMode.ProjectExport;

            // A failed synchronization returns a failure before anything is written, and the
            // finally block still removes the allowed path.
            if (!this.fileSystemPluginRegistry.Synchronize(project, synchronizeMode))
                return Result.Failure("Synchronizing with the file system failed.");

            this.fileSystem.CreateDirectory(directoryToWhiteList);

            var packageManifest = PackageManifest.ForProject(project.Name);

            foreach (var plugin in this.fileSystemPluginRegistry.Plugins)
            {
                packageManifest.AddFiles(plugin.GetProjectFiles(project));
            }

            snapshotFilePath = IncludeDataSnapshot(packageManifest, dataSnapshotType, project);

            // Passing null for exclusions and hooks means none, since Export swaps them for empty
            // ones.
            this.packager.Export(project.ProjectDir, project, packageFilePath, packageManifest, null , null, info);

            return Result.Success();
        }
        finally
        {
            this.fileSystem.RemoveAllowedPath(directoryToWhiteList);

            // Only a snapshot made here for this export is deleted; an existing snapshot is left
            // in place.
            if (snapshotFilePath.HasValue)
            {
                this.fileSystem.DeleteFile(snapshotFilePath.Value);
            }
        }
    }

    private Option<string> IncludeDataSnapshot(PackageManifest packageManifest, DataSnapshotType dataSnapshotType, IProject project)
    {
        switch (dataSnapshotType)
        {
            case DataSnapshotType.New:
                // The temporary path is handed to CreateSnapshot and then becomes the source of
                // "data-snapshot.zip". It is returned so that Export can delete it afterwards.
                var temporaryDirectoryPath = PathUtil.GetTempFileName();
                this.snapshotter.CreateSnapshot(project, temporaryDirectoryPath);

                packageManifest.AddFile("data-snapshot.zip", temporaryDirectoryPath);

                return temporaryDirectoryPath;
            case DataSnapshotType.Existing:
                if (this.snapshotter.SnapshotExists(project))
                {
                    packageManifest.AddFile("data-snapshot.zip", RevSnapshotter.GetSnapshotFilePath(project));
                }

                return Option.None;
            case DataSnapshotType.None:
                return Option.None;
            default:
                throw new ArgumentOutOfRangeException(nameof(dataSnapshotType), dataSnapshotType, null);
        }
    }
}
