/*
 * Packs a project's HsqldbDir and FilesDir directories into a zip archive, by default
 * data-snapshot.zip in the project directory. It also checks, through the injected file system,
 * whether that snapshot or those directories exist. CreateSnapshot fills the archive with
 * AddSnapshotFiles and saves it in one pass.
 */
using System;
using System.IO;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class RevSnapshotter : IRevSnapshotter
    {
        public const string SNAPSHOT_FILE_NAME = "data-snapshot.zip";
        private readonly IFileSystem fileSystem;

        public RevSnapshotter([NotNull] IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        public void CreateSnapshot(IProject project)
        {
            CreateSnapshot(project, GetSnapshotFilePath(project));
        }

        public void CreateSnapshot(IProject project, string filePath)
        {
            using (var zipFile = ZipUtil.CreateZipFile())
            {
                AddSnapshotFiles(project, zipFile);
                zipFile.Save(filePath);
            }
        }

        public void AddSnapshotFiles(IProject project, ZipFile zipFile)
        {
            // Each directory is stored under "data" followed by its path relative to DataDir, so
            // the archive mirrors the layout below DataDir.
            var dbDirInZipFile = Path.Combine("data", PathUtil.ToRelativePath(project.HsqldbDir, project.DataDir));
            zipFile.AddDirectory(project.HsqldbDir, dbDirInZipFile);

            var filesDirInZipFile = Path.Combine("data", PathUtil.ToRelativePath(project.FilesDir, project.DataDir));
            zipFile.AddDirectory(project.FilesDir, filesDirInZipFile);
        }

        public static string GetSnapshotFilePath(IProject project)
        {
            return Path.Combine(project.ProjectDir, SNAPSHOT_FILE_NAME);
        }

        public bool SnapshotExists(IProject project)
        {
            // The existence checks go through the injected file system, while CreateSnapshot
            // writes the archive directly with ZipFile.Save.
            return fileSystem.FileExists(GetSnapshotFilePath(project));
        }

        public bool DataExists(IProject project)
        {
            // Both directories must exist; if either is missing, the project counts as having no
            // data.
            return fileSystem.DirectoryExists(project.HsqldbDir) && fileSystem.DirectoryExists(project.FilesDir);
        }
    }
}
