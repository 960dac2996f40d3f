using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// An update change between two revisions of a working copy
    /// </summary>
    public class Change
    {
        /// <summary>
        /// Stores every value as given, without validation.
        /// </summary>
        public Change( string path, string fullPath, bool conflicted, bool isRemoteUpdated, long remoteUpdateRevision, bool isWorkingCopyLocked,
                       ChangeKind changeKind, ChangeStatus localContentStatus, ChangeStatus localPropertyStatus, long revision )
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
        /// The path of the file or directory. Relative to the local working copy root.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// The full path to the local item
        /// </summary>
        public string FullPath { get; }

        /// <summary>
        /// Unresolved conflict
        /// </summary>
        public bool Conflicted { get; }

        public bool IsRemoteUpdated { get; }

        /// <summary>
        /// Kept separate from Revision, which is the working copy's own revision number.
        /// </summary>
        public long RemoteUpdateRevision { get; }

        /// <summary>
        /// Supplied by the caller as is. Nothing in this class derives or checks it.
        /// </summary>
        public bool IsWorkingCopyLocked { get; }

        /// <summary>
        /// What kind the item is (file or directory)
        /// </summary>
        public ChangeKind ChangeKind { get; }

        /// <summary>
        /// Content changes in the working copy
        /// </summary>
        public ChangeStatus LocalContentStatus { get; }

        /// <summary>
        /// Property changes in the local working copy
        /// </summary>
        public ChangeStatus LocalPropertyStatus { get; }

        /// <summary>
        /// The working copy revision number.
        /// </summary>
        public long Revision { get; }
    }
}
