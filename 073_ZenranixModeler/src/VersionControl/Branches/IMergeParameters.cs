namespace Zenranix.Modeler.VersionControl.Branches
{
	/// <summary>
	/// The choices of a merge dialog that the merge analytics events report.
	/// </summary>
	public interface IMergeParameters
	{
		IRevLine SelectedBranch { get; }

		bool ReintegrateBranch { get; }

		bool IsEntireBranchMerge { get; }
	}
}
