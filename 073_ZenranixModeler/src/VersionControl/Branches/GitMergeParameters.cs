/*
 * Holds the choices for a Git merge dialog: the project, a copy of the candidate branches, and the
 * selected branch and merge flags, which stay settable.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Branches
{
	/// <summary>
	/// Represents merge parameters used in the merge dialog.
	/// </summary>
	public class GitMergeParameters : IMergeParameters
	{
		public GitMergeParameters(Zenranix.Modeler.Core.IProject project, IEnumerable<IRevLine> branches, bool isSprintrProject)
		{
			Project = project;
			// Copying into a new list means later changes to the caller's sequence do not alter
			// Branches.
			Branches = new List<IRevLine>(branches);
			IsSprintrProject = isSprintrProject;
		}

		public Zenranix.Modeler.Core.IProject Project { get; }

		public bool IsSprintrProject { get; }

		public List<IRevLine> Branches { get; }

		public IRevLine SelectedBranch { get; set; }

		public bool IsEntireBranchMerge { get; set; }

		public bool ReintegrateBranch { get; set; }
	}
}
