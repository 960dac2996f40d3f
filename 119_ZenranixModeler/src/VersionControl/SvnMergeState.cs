using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Merge state, containing the information pertaining to active and past merge operations.
    /// Its branches are Subversion lines (IRevLine), so it is not an IMergeState of the Git API.
    /// </summary>
    public class SvnMergeState : RevCheckConflictState
    {
        /// <summary>
        /// Branches and UnsafeFilePaths start empty. Unsafe paths are combined with
        /// ProjectDirectory when they are checked against tree conflicts.
        /// </summary>
        public SvnMergeState(IProject project, MergeType mergeType, IRemoteRepository repository) : base(project)
        {
            Repository = repository;
            MergeType = mergeType;
            Branches = new List<Branches.IRevLine>();
            UnsafeFilePaths = new List<string>();
        }

        public MergeType MergeType { get; }

        public long StartRevision { get; set; }

        public long EndRevision { get; set; }

        public List<Branches.IRevLine> Branches { get; }

        /// <summary>
        /// Gets or sets the branch which will be merged into the current workingCopy
        /// </summary>
        /// <value>The merge branch.</value>
        public Branches.IRevLine Branch { get; set; }

        /// <summary>
        /// IsTreeConflictResolvable returns false whenever this is false.
        /// </summary>
        public bool MergeEntireBranch { get; set; }

        public bool ReintegrateBranch { get; set; }

        public List<string> UnsafeFilePaths { get; }

        public IRemoteRepository Repository { get; }
    }
}
