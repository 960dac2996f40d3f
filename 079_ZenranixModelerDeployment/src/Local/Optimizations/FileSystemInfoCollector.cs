/*
 * Turns a path into snapshot records (full path, name, length and UTC last write time) for the
 * files at or under it, so that file states can be compared between two scans.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    [Service]
    public class FileSystemInfoCollector : IFileSystemInfoCollector
    {
        /// <summary>
        /// A path that is a file gives that one file; a missing path gives nothing.
        /// </summary>
        public IList<FileSystemSnapshotInfo> GetFileSystemInfos(string path)
        {
            if (File.Exists(path))
            {
                return new List<FileSystemSnapshotInfo> { ToInfo(new FileInfo(path)) };
            }

            if (!Directory.Exists(path))
            {
                return new List<FileSystemSnapshotInfo>();
            }

            // Every file in all subdirectories is listed; directories themselves are never
            // recorded, so an empty directory gives an empty list. ToList reads the whole tree
            // right away.
            return new DirectoryInfo(path)
                .EnumerateFiles("*", SearchOption.AllDirectories)
                .Select(ToInfo)
                .ToList();
        }

        private static FileSystemSnapshotInfo ToInfo(FileInfo file)
        {
            // The UTC time keeps comparisons between two scans unaffected by time zone or daylight
            // saving changes.
            return new FileSystemSnapshotInfo(file.FullName, file.Name, file.Length, file.LastWriteTimeUtc);
        }
    }
}
