using System;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    /// <summary>
    /// What is recorded of one file: full path, file name, length and last modification time.
    /// </summary>
    public class FileSystemSnapshotInfo
    {
        public FileSystemSnapshotInfo(string fullPath, string name, long length, DateTime lastWriteTimeUtc)
        {
            FullPath = fullPath;
            Name = name;
            Length = length;
            LastWriteTimeUtc = lastWriteTimeUtc;
        }

        public string FullPath { get; }

        public string Name { get; }

        public long Length { get; }

        public DateTime LastWriteTimeUtc { get; }

        /// <summary>
        /// Whether the other record describes the same file in the same state.
        /// </summary>
        public bool IsSameAs(FileSystemSnapshotInfo other)
        {
            return other != null && Length == other.Length && LastWriteTimeUtc == other.LastWriteTimeUtc;
        }
    }
}
