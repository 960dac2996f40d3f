/*
 * Builds a commit summary from a LibGit2Sharp commit and its tree changes. The private constructor
 * sets empty defaults, and the public one chains to it before overwriting every property. Changed
 * files are exposed as a lazy query. It skips directories, symbolic links, submodule entries and
 * .mpr-related paths, and maps each LibGit2Sharp change kind to a project status through
 * GetStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;
using ChangeKind = LibGit2Sharp.ChangeKind; // the tree change status read here
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Api;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class GitCommitInfo : ICommitInfo
    {
        /// <summary>
        /// Sets defaults that the public constructor replaces one by one, so these values matter
        /// only if that order changes.
        /// </summary>
        private GitCommitInfo()
        {
            Revision = new HashRevision(string.Empty);
            Author = string.Empty;
            Time = DateTime.Now;
            UserMessage = string.Empty;
            Metadata = RevisionMetadataDefaults.Empty;
            ChangesOnDisk = Array.Empty<RevFileStatusItem>();
            ParentsRevisions = new List<Api.Revision>();
        }

        public GitCommitInfo(Commit commit, IRevisionMetadata metadata, IReadOnlyList<TreeEntryChanges> treeChanges) : this()
        {
            Revision = new HashRevision(commit.Sha);
            Author = commit.Author.Email;
            // Uses the author's time, not the committer's, converted from its recorded offset to
            // the local time zone before the offset is dropped.
            Time = commit.Author.When.ToLocalTime().DateTime;
            UserMessage = commit.Message;
            // Gives one revision per parent in the commit's order: none for a root commit, two or
            // more for a merge.
            ParentsRevisions = commit.Parents.Select(parent => (Api.Revision)new HashRevision(parent.Sha)).ToList();
            // A null metadata argument becomes RevisionMetadataDefaults.Empty, so Metadata is never null.
            Metadata = metadata ?? RevisionMetadataDefaults.Empty;
            // This query is deferred: it runs not here but on every enumeration of ChangesOnDisk.
            // It keeps treeChanges alive and is evaluated again each time, and any exception from
            // GetStatus surfaces in the caller that enumerates.
            ChangesOnDisk = treeChanges
                .Where(change => change.Mode is not (Mode.Directory or Mode.SymbolicLink or Mode.GitLink)
                                 && MprUtils.IsMprRelatedFile(change.Path) == false)
                .Select(change => new RevFileStatusItem(GetStatus(change), change.Path, false));
        }

        /// <summary>
        /// Unmodified, Ignored and TypeChanged all count as Modified. Copied and Untracked count as
        /// Added. Unreadable throws with the path, and any unlisted value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static ProjectStatusKind GetStatus(TreeEntryChanges change)
        {
            switch (change.Status)
            {
                case ChangeKind.Unmodified:
                case ChangeKind.Ignored:
                case ChangeKind.TypeChanged:
                    return ProjectStatusKind.Modified;
                case ChangeKind.Added:
                case ChangeKind.Copied:
                case ChangeKind.Untracked:
                    return ProjectStatusKind.Added;
                case ChangeKind.Deleted:
                    return ProjectStatusKind.Deleted;
                case ChangeKind.Modified:
                    return ProjectStatusKind.Modified;
                case ChangeKind.Renamed:
                    return ProjectStatusKind.Moved;
                case ChangeKind.Conflicted:
                    return ProjectStatusKind.ContentsConflicted;
                // This throw happens inside the deferred ChangesOnDisk query, so it escapes from
                // the code that enumerates the changes, not from the constructor.
                case ChangeKind.Unreadable:
                    throw new InvalidOperationException("Encountered an unreadable file: " + change.Path);
                default:
                    throw new ArgumentOutOfRangeException(nameof(change.Status), change.Status, null);
            }
        }

        public string Author { get; }

        public string UserMessage { get; }

        public IRevisionMetadata Metadata { get; }

        public Api.Revision Revision { get; }

        public IList<Api.Revision> ParentsRevisions { get; }

        public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }

        public DateTime Time { get; }

        /// <summary>
        /// Settable flag that starts false; nothing in this class sets or reads it.
        /// </summary>
        public bool VersionChanged { get; set; }

        public override string ToString()
        {
            return Revision.ToString();
        }
    }
}
