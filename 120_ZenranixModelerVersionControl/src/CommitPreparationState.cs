/*
 * Mutable state gathered before a commit: whether an update is needed first, the local commit
 * support, the file changes and an optional error, which starts as none.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    public class CommitPreparationState
    {
        public CommitPreparationState()
        {
            ProcessError = Option.None;
        }

        public bool IsUpdateNecessary { get; set; }
        public LocalCommitSupport LocalCommitSupport { get; set; }
        public IEnumerable<FileChange> FileChanges { get; set; }
        public Option<VersionControlError> ProcessError { get; set; }
    }
}
