/*
 * Packs a project's database and files directories into a zip snapshot stored in the project
 * directory. It also reports whether that snapshot or the source directories exist.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Ionic.Zip;
using System;
using System.IO;
using Zenranix.Common;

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
            using (ZipFile zip = ZipUtil.CreateZipFile())
            {
                AddSnapshotFiles(project, zip);
                zip.Save(filePath);
            }
        }

        /// <summary>
        /// Both directories are added under a "data" root. The sub-path comes from
        /// PathUtil.ToRelativePath of each directory against DataDir, so the zip mirrors the layout
        /// beneath the data directory.
        /// </summary>
        public void AddSnapshotFiles(IProject project, ZipFile zipFile)
        {
            var zipDir = Path.Combine("data", PathUtil.ToRelativePath(project.HsqldbDir, project.DataDir));
            zipFile.AddDirectory(project.HsqldbDir, zipDir);
            var filesDir = Path.Combine("data", PathUtil.ToRelativePath(project.FilesDir, project.DataDir));
            zipFile.AddDirectory(project.FilesDir, filesDir);
        }

        /// <summary>
        /// Always ProjectDir combined with "data-snapshot.zip", so CreateSnapshot(project) and
        /// SnapshotExists look at the same file.
        /// </summary>
        public static string GetSnapshotFilePath(IProject project)
        {
            return Path.Combine(project.ProjectDir, SNAPSHOT_FILE_NAME);
        }

        public bool SnapshotExists(IProject project)
        {
            return fileSystem.FileExists(GetSnapshotFilePath(project));
        }

        /// <summary>
        /// Requires both directories, because AddSnapshotFiles adds both.
        /// </summary>
        public bool DataExists(IProject project)
        {
            return this.fileSystem.DirectoryExists(project.HsqldbDir) && this.fileSystem.DirectoryExists(project.FilesDir);
        }
    }
}
