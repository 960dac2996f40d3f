/*
 * Details of one version-control commit; all are read-only except VersionChanged, which callers
 * can also set.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl
{
    public interface ICommitInfo
    {
        string Author { get; }
        string UserMessage { get; }
        RevisionMetadata Metadata { get; }
        long Revision { get; }
        bool VersionChanged { get; set; }
        IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }
        DateTime Time { get; }
        bool SilentConvert { get; }
    }
}
