/*
 * Holds one commit's details built from already parsed values, with a set of changed files that
 * can keep growing after construction. The constructor and AppendFileStatusItems both drop items
 * whose IsMprRelatedFile is true and add the rest to one HashSet. ChangesOnDisk therefore lists
 * each item once, as far as RevFileStatusItem equality decides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class GitCliCommitInfo : ICommitInfo
    {
        private readonly HashSet<RevFileStatusItem> changesOnDiskSet;
        private readonly HashRevision revision;

        public GitCliCommitInfo(string hash, string message, string author, DateTime time, IEnumerable<Api.Revision> parentRevisions,
            IList<RevFileStatusItem> changesOnDisk, IRevisionMetadata metadata)
        {
            revision = new HashRevision(hash);
            Author = author;
            Time = time;
            UserMessage = message;
            Metadata = metadata;
            changesOnDiskSet = changesOnDisk.Where(s => !s.IsMprRelatedFile).ToHashSet(); //filtering to not include/handle .mpr changes like GitCommitInfo
            // Copying into a new list means later changes to the caller's sequence don't show
            // here.
            ParentsRevisions = new List<Api.Revision>(parentRevisions);
        }

        public string Author { get; }

        public string UserMessage { get; }

        public IRevisionMetadata Metadata { get; }

        public Api.Revision Revision => revision;

        public IList<Api.Revision> ParentsRevisions { get; }

        /// <summary>
        /// Returns the live set rather than a snapshot, so items added later by
        /// AppendFileStatusItems appear in it; don't append while another caller is enumerating it.
        /// </summary>
        public IEnumerable<RevFileStatusItem> ChangesOnDisk => changesOnDiskSet.AsEnumerable();

        public DateTime Time { get; }

        public bool VersionChanged { get; set; }

        public bool OfTheSameSha(string sha)
        {
            // Plain string equality is ordinal and case-sensitive, so an upper-case or shortened
            // SHA doesn't match.
            return revision.Hash == sha;
        }

        public void AppendFileStatusItems(IEnumerable<RevFileStatusItem> items)
        {
            //Append files that are not .mpr files only, .mpr files handling is done somewhere else
            foreach (RevFileStatusItem item in items.Where(i => !i.IsMprRelatedFile))
            {
                changesOnDiskSet.Add(item);
            }
        }

        public override string ToString()
        {
            return Revision.ToString();
        }
    }
}
