/*
 * Abstract base for merge settings. It holds the project, its own copy of the given local branches
 * (so later changes to the source sequence don't affect it), and a settable selected branch and
 * whole-branch flag.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl;

public abstract class MergeParameters
{
	protected MergeParameters(IProject project, IEnumerable<ILocalGitBranch> branches)
	{
		this.Project = project;
		this.Branches = new List<ILocalGitBranch>(branches);
	}

	public IProject Project { get; }
	public List<ILocalGitBranch> Branches { get; }
	public ILocalGitBranch? SelectedBranch { get; set; }
	public bool IsEntireBranchMerge { get; set; }
}
