/*
 * Implements ICommitInfo with no content: an empty author and message, the empty metadata default,
 * the Root revision, and no parents or changed files.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class EmptyCommitInfo : ICommitInfo
    {
        public string Author => string.Empty;

        public string UserMessage => string.Empty;

        public IRevisionMetadata Metadata => RevisionMetadataDefaults.Empty;

        public Revision Revision => Revision.Root;

        public IList<Revision> ParentsRevisions { get; } = new List<Revision>();

        public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; } = Array.Empty<RevFileStatusItem>();

        /// <summary>
        /// The time is captured in local time when the instance is created, so instances made at
        /// different moments differ.
        /// </summary>
        public DateTime Time { get; } = DateTime.Now;
        public bool VersionChanged { get; set; }
    }
}
