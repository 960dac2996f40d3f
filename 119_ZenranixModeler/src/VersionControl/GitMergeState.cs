using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Merge state, containing the information pertaining to active and past merge operations
    /// </summary>
    public class GitMergeState : RevCheckConflictState, IMergeState
    {
        /// <summary>
        /// Branches starts empty and is filled by the branch retrieval step for Integrate merges.
        /// Branch stays null until it is set.
        /// </summary>
        public GitMergeState(IProject project, MergeType mergeType, IRemoteRepository repository) : base(project)
        {
            Repository = repository;
            MergeType = mergeType;
            Branches = new System.Collections.Generic.List<Branches.IRevLine>();
        }

        /// <summary>
        /// Option.None means there is no revision to revert.
        /// </summary>
        public Option<Revision> RevisionToRevert { get; set; } = Option.None;

        public System.Collections.Generic.List<Branches.IRevLine> Branches { get; }

        /// <summary>
        /// Gets or sets the branch which will be merged into the current workingCopy
        /// </summary>
        /// <value>The merge branch.</value>
        public Branches.IRevLine Branch { get; set; }

        public MergeType MergeType { get; }

        public IRemoteRepository Repository { get; }
    }
}
