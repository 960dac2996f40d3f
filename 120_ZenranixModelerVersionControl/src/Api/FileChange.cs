/*
 * Flattens the status of one working-copy item into a small immutable set of flags. It is built
 * either directly, with every flag false and no tree conflict by default, or from a Change by
 * FromChange.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public sealed class FileChange
    {
        public FileChange( string fullPath, bool isDirectory = false, bool isAdded = false, bool isDeleted = false, bool isConflicted = false, FileTreeConflictType fileTreeConflict = FileTreeConflictType.None )
        {
            FullPath = fullPath;
            IsDirectory = isDirectory;
            IsAdded = isAdded;
            IsDeleted = isDeleted;
            IsConflicted = isConflicted;
            FileTreeConflict = fileTreeConflict;
        }

        public string FullPath { get; }
        public bool IsDirectory { get; }
        public bool IsAdded { get; }
        public bool IsDeleted { get; }
        public bool IsConflicted { get; }
        public FileTreeConflictType FileTreeConflict { get; }

        public static FileChange FromChange(Change change)
        {
            string fullPath = change.FullPath;
            bool isDirectory = change.ChangeKind == ChangeKind.Directory;
            // Unversioned items count as added, so an item not yet under version control still
            // shows as an addition.
            bool isAdded = change.LocalContentStatus == ChangeStatus.Added || change.LocalContentStatus == ChangeStatus.NotVersioned;
            // Missing is treated the same as Deleted.
            bool isDeleted = change.LocalContentStatus == ChangeStatus.Deleted || change.LocalContentStatus == ChangeStatus.Missing;
            bool isConflicted = change.Conflicted;

            // Property status, remote update details and revision are dropped, and the tree
            // conflict is always None on this path.
            return new FileChange(fullPath, isDirectory, isAdded, isDeleted, isConflicted, FileTreeConflictType.None);
        }
    }
}
