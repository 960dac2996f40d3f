using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl.Branches
{
	/// <summary>
	/// Contains all the parameters necessary for executing a merge
	/// </summary>
	public interface IMergeParameters
	{
		IProject Project { get; }

		bool IsSprintrProject { get; }

		/// <summary>
		/// These are the branches from which SelectedBranch is chosen.
		/// </summary>
		List<IRevLine> Branches { get; }

		IRevLine SelectedBranch { get; set; }

		/// <summary>
		/// Indicates whether the user has chosen to merge an entire branch instead of just selected
		/// revisions
		/// </summary>
		bool IsEntireBranchMerge { get; set; }

		/// <summary>
		/// Sets whether the branch is reintegrated as part of the merge.
		/// </summary>
		bool ReintegrateBranch { get; set; }
	}
}
