using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Describes one commit: author, message, metadata, revision, time, the files changed on disk
    /// and a silent-conversion flag. VersionChanged is the only member callers can set.
    /// </summary>
    public interface ICommitInfo
    {
        string Author { get; }

        string UserMessage { get; }

        IRevisionMetadata Metadata { get; }

        Core.VersionControl.Revision Revision { get; }

        bool VersionChanged { get; set; }

        IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }

        DateTime Time { get; }

        bool SilentConvert { get; }
    }
}
