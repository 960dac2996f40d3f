using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// ChangesOnDisk lists the files changed by this commit; a merge commit has several parents.
    /// </summary>
    public interface ICommitInfo
    {
        string Author { get; }
        string UserMessage { get; }
        IRevisionMetadata Metadata { get; }
        Revision Revision { get; }
        IList<Revision> ParentsRevisions { get; }
        IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }
        DateTime Time { get; }

        /// <summary>
        /// Set by the history view when the commit's Modeler version differs from the older commit
        /// before it; not known when the commit is read.
        /// </summary>
        bool VersionChanged { get; set; }
    }
}
