using System.Drawing;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl
{
	static class VersionControlViewUtil
	{
		/// <summary>
		/// Main lines get the trunk icon, branches the branch icon, and any other line type a
		/// generic icon. A Git branch of the API is a main line when it is the main branch.
		/// </summary>
		public static Image GetBranchIcon(IRevLine branchLine)
		{
			if (branchLine is SvnMainLine || branchLine is GitMainLine || branchLine is IGitBranch { IsMainBranch: true })
				return Icons.RevTrunk;
			else if (branchLine is BranchRevLine || branchLine is GitRevLine || branchLine is IGitBranch)
				return Icons.RevBranch;
			return Icons.GenericObject;
		}
	}
}
