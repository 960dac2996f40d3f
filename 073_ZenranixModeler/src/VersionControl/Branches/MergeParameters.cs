/*
 * Holds the inputs of a branch merge: the project, the candidate branches and a project flag fixed
 * at construction, plus settable choices for the selected branch, a commit range and two merge
 * modes.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Branches
{
    public class MergeParameters
    {
        public MergeParameters(IProject project, IEnumerable<IRevLine> branches, bool isSprintrProject)
        {
            Project = project;
            // Copies the branches into a new list, so a lazy sequence is enumerated once here and
            // later changes to the source don't show.
            Branches = new List<IRevLine>(branches);
            IsSprintrProject = isSprintrProject;
        }

        public IProject Project { get; }
        public bool IsSprintrProject { get; }
        public List<IRevLine> Branches { get; }
        public IRevLine SelectedBranch { get; set; }

        public ICommitInfo StartCommit { get; set; }
        public ICommitInfo EndCommit { get; set; }
        public bool IsEntireBranchMerge { get; set; }
        public bool ReintegrateBranch { get; set; }
    }
}
