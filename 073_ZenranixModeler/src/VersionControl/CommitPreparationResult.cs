/*
 * Mutable result of preparing a commit, made of status flags plus the file changes involved.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal class CommitPreparationResult
    {
		public bool Success { get; set; }
		public bool Conflicted { get; set; }
		public bool NothingToCommit { get; set; }
        public bool IsUpdateNecessary { get; set; }

	    /// <summary>
	    /// The flags are set independently of each other, and no value is enforced between them.
	    /// </summary>
	    public IEnumerable<FileChange> FileChanges { get; set; }

        public bool CanCommitLocally { get; set; }
    }
}
