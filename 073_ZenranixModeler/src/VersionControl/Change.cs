using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// None is the first member and therefore the default value of a ChangeKind.
    /// </summary>
    public enum ChangeKind
    {
        None,
        File,
        Directory,
        Unknown,
    }

    /// <summary>
    /// Zero is the first member, so default(ChangeStatus) is Zero, not None. A check for None will
    /// not match a status that was never set.
    /// </summary>
    public enum ChangeStatus
    {
        Zero,
        None,
        NotVersioned,
        Normal,
        Added,
        Missing,
        Deleted,
        Replaced,
        Modified,
        Merged,
        Conflicted,
        Ignored,
        Obstructed,
        External,
        Incomplete,
    }

    /// <summary>
    /// Contains information about a local change in the working copy.
    /// </summary>
    public class Change
    {
        /// <summary>
        /// Stores every value as given, with no checks. RemoteUpdateRevision is meaningful only
        /// when isRemoteUpdated is true. Path is relative and FullPath absolute, but nothing here
        /// checks that they agree.
        /// </summary>
        public Change(string path,
            string fullPath,
            bool conflicted,
            bool isRemoteUpdated,
            long remoteUpdateRevision,
            bool isWorkingCopyLocked,
            ChangeKind changeKind,
            ChangeStatus localContentStatus,
            ChangeStatus localPropertyStatus,
            long revision)
        {
            Path = path;
            FullPath = fullPath;
            Conflicted = conflicted;
            IsRemoteUpdated = isRemoteUpdated;
            RemoteUpdateRevision = remoteUpdateRevision;
            IsWorkingCopyLocked = isWorkingCopyLocked;
            ChangeKind = changeKind;
            LocalContentStatus = localContentStatus;
            LocalPropertyStatus = localPropertyStatus;
            Revision = revision;
        }

        /// <summary>
        /// Gets the path of the change, relative to the working copy root
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Gets the full (absolute) path of the change. This can be used when running file system operations 
        /// directly on the change.
        /// </summary>
        public string FullPath { get; }

        /// <summary>
        /// Gets a value indicating whether this item is in a conflicted state
        /// </summary>
        public bool Conflicted { get; }

        /// <summary>
        /// Gets a value indicating whether the item has been updated on the server
        /// </summary>
        public bool IsRemoteUpdated { get; }

        /// <summary>
        /// Gets the revision of the item on the server. This property is only valid if the item has a remote update.
        /// </summary>
        public long RemoteUpdateRevision { get; }

        /// <summary>
        /// Gets a value indicating whether the working copy of the item is locked
        /// </summary>
        public bool IsWorkingCopyLocked { get; }

        /// <summary>
        /// The type of the change
        /// </summary>
        public ChangeKind ChangeKind { get; }

        /// <summary>
        /// The local content status of the item
        /// </summary>
        public ChangeStatus LocalContentStatus { get; }

        /// <summary>
        /// The local property status of the item
        /// </summary>
        public ChangeStatus LocalPropertyStatus { get; }

        /// <summary>
        /// Gets the revision number of the item in the working copy's branch
        /// </summary>
        public long Revision { get; }
    }
}
