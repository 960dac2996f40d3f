/*
 * Adapts a LibGit2Sharp commit and its tree changes to ICommitInfo. The revision hash, author,
 * time and message come from the commit, and metadata is parsed from a JSON note in the metadata
 * namespace. ChangesOnDisk lists the changed regular files as status items. The private
 * constructor first gives every property an empty default, so anything the public constructor does
 * not assign still has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    internal class GitCommitInfo : ICommitInfo
    {
        /// <summary>
        /// Shared fallback used when the commit has no metadata note or when FromJson returns null
        /// for the note's text.
        /// </summary>
        private static readonly RevisionMetadata EMPTY_METADATA = new RevisionMetadata("(unknown)");

        private GitCommitInfo()
        {
            Revision = new Core.VersionControl.Revision.HashRevision("");
            Author = "";
            Time = DateTime.Now;
            UserMessage = "";
            Metadata = EMPTY_METADATA;
            ChangesOnDisk = Enumerable.Empty<RevFileStatusItem>();
            SilentConvert = false;
        }

        public GitCommitInfo(Commit Commit, IReadOnlyList<TreeEntryChanges> TreeChanges)
            : this()
        {
            Revision = new Core.VersionControl.Revision.HashRevision(Commit.Sha);
            Author = Commit.Author.Name;
            Time = Commit.Author.When.DateTime;
            UserMessage = Commit.Message;

            // SingleOrDefault yields null when no note has the metadata namespace and throws if
            // more than one does.
            Note note = Commit.Notes.SingleOrDefault(n => n.Namespace == GitConstants.METADATA_NOTES_KEY);
            if (note?.Namespace == GitConstants.METADATA_NOTES_KEY)
            {
                RevisionMetadata? userDefinedMetadata = RevisionMetadata.FromJson(note.Message);
                Metadata = userDefinedMetadata ?? EMPTY_METADATA;
            }
            else
            {
                Metadata = EMPTY_METADATA;
            }

            // The query is deferred, so the filters and GetStatus run each time ChangesOnDisk is
            // enumerated, and an unreadable change throws then rather than in this constructor.
            // Directories, symbolic links, submodule links and paths ending in ".mpr" are left
            // out.
            ChangesOnDisk = TreeChanges
                .Where(change =>
                    change.Mode != Mode.Directory
                    && change.Mode != Mode.SymbolicLink
                    && change.Mode != Mode.GitLink
                )
                .Where(change => !change.Path.EndsWith(".mpr"))
                .Select(change => new RevFileStatusItem(GetStatus(change), change.Path));
            SilentConvert = false;
        }

        private static ProjectStatusKind GetStatus(TreeEntryChanges change)
        {
            // TypeChanged counts as unchanged, copied and untracked files count as added, and
            // renames count as replaced. An unreadable entry or an unknown kind throws instead of
            // mapping to a status.
            switch (change.Status)
            {
                case ChangeKind.Unmodified:
                case ChangeKind.Ignored:
                case ChangeKind.TypeChanged:
                    return ProjectStatusKind.LocalUnchanged;
                case ChangeKind.Added:
                case ChangeKind.Copied:
                case ChangeKind.Untracked:
                    return ProjectStatusKind.LocalAdded;
                case ChangeKind.Deleted:
                    return ProjectStatusKind.LocalDeleted;
                case ChangeKind.Modified:
                    return ProjectStatusKind.LocalModified;
                case ChangeKind.Renamed:
                    return ProjectStatusKind.LocalReplaced;
                case ChangeKind.Conflicted:
                    return ProjectStatusKind.Conflicted;
                case ChangeKind.Unreadable:
                    throw new InvalidOperationException("Encountered an unreadable file: " + change.Path);
                default:
                    throw new ArgumentOutOfRangeException(nameof(change.Status), change.Status, null);
            }
        }

        public string Author { get; }

        public string UserMessage { get; }

        public IRevisionMetadata Metadata { get; }

        public Core.VersionControl.Revision Revision { get; }

        /// <summary>
        /// This is the only settable property; neither constructor assigns it, so it starts as
        /// false.
        /// </summary>
        public bool VersionChanged { get; set; }

        public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }

        public DateTime Time { get; }

        public bool SilentConvert { get; }

        public override string ToString()
        {
            return Revision.ToString();
        }
    }
}
