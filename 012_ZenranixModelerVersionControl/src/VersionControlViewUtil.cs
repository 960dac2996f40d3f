using System.Drawing;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl
{
	static class VersionControlViewUtil
	{
		/// <summary>
		/// Main lines get the trunk icon, branches the branch icon, and any other line type a
		/// generic icon.
		/// </summary>
		public static Image GetBranchIcon(IRevLine branchLine)
		{
			if (branchLine is SvnMainLine || branchLine is GitMainLine)
				return Icons.RevTrunk;
			else if (branchLine is BranchRevLine || branchLine is GitRevLine)
				return Icons.RevBranch;
			return Icons.GenericObject;
		}
	}
}
