using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Merge
{
    /// <summary>
    /// Holds the merge dialog choices for Git: the candidate source branches and the one the user
    /// picked.
    /// </summary>
    public class GitMergeParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GitMergeParameters"/> class.
        /// </summary>
        /// <param name="branches">The branches that can be used as a merge source.</param>
        public GitMergeParameters([NotNull] IEnumerable<IRevLine> branches)
        {
            // The branches are copied into a new list, so later changes to the passed sequence do
            // not affect this list.
            Branches = new List<IRevLine>(branches);
        }

        /// <summary>
        /// Gets the branches that can be used as a merge source.
        /// </summary>
        /// <value>The branches.</value>
        [NotNull]
        public List<IRevLine> Branches { get; }

        /// <summary>
        /// Gets or sets the selected merge source branch.
        /// </summary>
        /// <value>The selected branch.</value>
        public IRevLine SelectedBranch { get; set; }
    }
}
