/*
 * Holds the choices for a Subversion merge dialog. Compared with GitMergeParameters, it adds
 * settable StartCommit and EndCommit values.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Branches
{
	/// <summary>
	/// Represents merge parameters used in the merge dialog.
	/// </summary>
	public class SvnMergeParameters : IMergeParameters
	{
		public SvnMergeParameters(Zenranix.Modeler.Core.IProject project, IEnumerable<IRevLine> branches, bool isSprintrProject)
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

		/// <summary>
		/// StartCommit and EndCommit remain null until something assigns them.
		/// </summary>
		public ICommitInfo StartCommit { get; set; }

		public ICommitInfo EndCommit { get; set; }

		public bool IsEntireBranchMerge { get; set; }

		public bool ReintegrateBranch { get; set; }
	}
}
