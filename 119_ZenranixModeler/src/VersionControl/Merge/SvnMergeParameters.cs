using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Merge
{
    /// <summary>
    /// Holds the choices for an SVN merge: the source branch, an optional revision range, and
    /// whether to merge the whole branch or reintegrate it.
    /// </summary>
    public class SvnMergeParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvnMergeParameters"/> class.
        /// </summary>
        /// <param name="project">The project in which a rev merge will be performed.</param>
        /// <param name="branches">The branches that can be used as a merge source.</param>
        /// <param name="isSprintrProject"><c>true</c> if the project is a sprintr project, <c>false</c> otherwise.</param>
        public SvnMergeParameters(IProject project, [NotNull] IEnumerable<IRevLine> branches, bool isSprintrProject)
        {
            Project = project;
            // The branches are copied so the list stays independent of the caller's sequence. The
            // selection properties start unset (null or false) until the user fills them in.
            Branches = new List<IRevLine>(branches);
            IsSprintrProject = isSprintrProject;
        }

        /// <summary>
        /// Gets the project in which a rev merge will be performed.
        /// </summary>
        /// <value>The project.</value>
        public IProject Project { get; }

        /// <summary>
        /// Gets a value indicating whether this project is a Sprintr project.
        /// </summary>
        /// <value><c>true</c> if this project is a Sprintr project, <c>false</c> otherwise.</value>
        public bool IsSprintrProject { get; }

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

        /// <summary>
        /// Gets or sets the earliest revision to be merged in to this branch.
        /// </summary>
        /// <value>The start commit.</value>
        public ICommitInfo StartCommit { get; set; }

        /// <summary>
        /// Gets or sets the latest revision to be merged in to this branch.
        /// </summary>
        /// <value>The end commit.</value>
        public ICommitInfo EndCommit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the entire branch is merged.
        /// </summary>
        /// <value><c>true</c> if the entire branch is merged; otherwise, <c>false</c>.</value>
        public bool IsEntireBranchMerge { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the branch should be reintegrated after the merge or not.
        /// </summary>
        /// <value><c>true</c> if reintegrate; otherwise, <c>false</c>.</value>
        public bool ReintegrateBranch { get; set; }
    }
}
