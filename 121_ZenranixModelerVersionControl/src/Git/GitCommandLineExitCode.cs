namespace Zenranix.Modeler.VersionControl.Git
{
	/// <summary>
	/// Exit codes of the git command line that a command may accept as an answer rather than a
	/// failure (values as git config and git merge return them).
	/// </summary>
	internal enum GitCommandLineExitCode
	{
		/// <summary>git config: the section or key is not set.</summary>
		InvalidConfig = 1,
		/// <summary>git merge / revert: the merge stopped on conflicts.</summary>
		AcceptableMergeConflict = 1,
		/// <summary>git config --unset: no option of that section and name exists.</summary>
		NoSectionOrName = 5,
		/// <summary>git merge: a fatal error, which the merge reader tells apart by its output.</summary>
		UnexpectedMergeError = 128
	}
}
