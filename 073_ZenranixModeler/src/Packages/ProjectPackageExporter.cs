/*
 * Exports a whole project as a package. It first synchronizes the project through the file-system
 * plugins, then builds a project manifest from every plugin's file list, optionally adds a data
 * snapshot, and hands everything to IPackager. The package path is allowed on the file system
 * whitelist for the duration. In the finally block it is removed again, together with any freshly
 * created snapshot file.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    internal class ProjectPackageExporter : IProjectPackageExporter
    {
        private readonly IFileSystem fileSystem;
        private readonly IRevSnapshotter snapshotter;
        private readonly IPackager packager;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        
        public ProjectPackageExporter(IFileSystem fileSystem, IRevSnapshotter snapshotter, IPackager packager, IFileSystemPluginRegistry fileSystemPluginRegistry)
        {
            this.fileSystem = fileSystem;
            this.snapshotter = snapshotter;
            this.packager = packager;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
        }

        public void Export(IProject project, string packagePath, string packageFilePath, DataSnapshotType dataSnapshotType, IProgressInfo info = null)
        {
            Option<string> startSnapshotPath = Option.None;
            try
            {

                ((IHasWhitelist)fileSystem).AddAllowedPath(packagePath);

                // Without progress info the sync mode is CreateModel; with it,
                // BackupWithoutVersionControl.
                var mode = info == null ? SynchronizeMode.CreateModel : SynchronizeMode.BackupWithoutVersionControl;

                // A failed synchronization ends the export with no package written; the finally
                // block still runs.
                if (!fileSystemPluginRegistry.Synchronize(project, mode))
                {
                    return;
                }
                fileSystem.CreateDirectory(packagePath);
                
                PackageManifest packageManifest = new PackageManifest(project.Name);

                // Each plugin contributes its project files, which keep their relative paths
                // inside the archive.
                foreach (var plugin in fileSystemPluginRegistry.Plugins)
                {
                    packageManifest.AddFiles(plugin.GetProjectFiles(project));
                }
                
                // Only a snapshot created for this export is returned, so the finally block
                // deletes that temporary file and never the project's existing one.
                startSnapshotPath = IncludeDataSnapshot(packageManifest, dataSnapshotType, project);

                packager.Export(project.ProjectDir, project, packageFilePath, packageManifest, false, info);
            }
            finally
            {
                ((IHasWhitelist)fileSystem).RemoveAllowedPath(packagePath);
                if (startSnapshotPath.HasValue)
                {
                    fileSystem.DeleteFile(startSnapshotPath.Value);
                }
            }
        }

        /// <summary>
        /// Adds the data snapshot to the manifest as "data-snapshot.zip". New writes a fresh
        /// snapshot to a temporary file and returns its path for cleanup. Existing adds the
        /// project's stored snapshot only if it exists and returns None. None adds nothing, and any
        /// other value throws.
        /// </summary>
        private Option<string> IncludeDataSnapshot(PackageManifest packageManifest, DataSnapshotType dataSnapshotType, IProject project)
        {
            switch (dataSnapshotType)
            {
                case DataSnapshotType.New:
                    string tempFilePath = PathUtil.GetTempFileName();
                    snapshotter.CreateSnapshot(project, tempFilePath);
                    packageManifest.AddFile("data-snapshot.zip", tempFilePath);
                    return tempFilePath;
                case DataSnapshotType.Existing:
                    if (snapshotter.SnapshotExists(project))
                    {
                        packageManifest.AddFile("data-snapshot.zip", RevSnapshotter.GetSnapshotFilePath(project));
                    }

                    return Option.None;
                case DataSnapshotType.None:
                    return Option.None;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(dataSnapshotType), dataSnapshotType, null);
            }
        }
    }
}
