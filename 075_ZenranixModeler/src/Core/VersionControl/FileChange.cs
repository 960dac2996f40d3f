/*
 * Converts a detailed Change status record into a simpler immutable FileChange that keeps only the
 * path, whether it is a directory, and whether it counts as added or deleted.
 */
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Core.VersionControl
{
    public sealed class FileChange
    {
        public FileChange(string fullPath, bool isDirectory, bool isAdded, bool isDeleted)
        {
            FullPath = fullPath;
            IsDirectory = isDirectory;
            IsAdded = isAdded;
            IsDeleted = isDeleted;
        }

        public string FullPath { get; }
        public bool IsDirectory { get; }
        public bool IsAdded { get; }
        public bool IsDeleted { get; }

        /// <summary>
        /// Folds content statuses into two flags. Added and NotVersioned count as added, and
        /// Deleted and Missing count as deleted. Any other status, such as Modified, leaves both
        /// flags false, and the property status is never read.
        /// </summary>
        public static FileChange FromChange(Change change)
        {
            var fullPath = change.FullPath;
            var isDirectory = change.ChangeKind == ChangeKind.Directory;
            var isAdded = change.LocalContentStatus == ChangeStatus.Added || change.LocalContentStatus == ChangeStatus.NotVersioned;
            var isDeleted = change.LocalContentStatus == ChangeStatus.Deleted || change.LocalContentStatus == ChangeStatus.Missing;

            return new FileChange(fullPath, isDirectory, isAdded, isDeleted);
        }
    }
}
