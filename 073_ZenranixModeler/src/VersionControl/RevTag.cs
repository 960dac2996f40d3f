/*
 * Immutable pairing of a version with the branch and commit it tags, all fixed at construction.
 */
namespace Zenranix.Modeler.VersionControl
{
	using System;

	using Zenranix.Modeler.VersionControl.Branches;

	public class RevTag
	{
		public RevTag(Version version, IRevLine branch, ICommitInfo commit)
		{
			Version = version;
			Branch = branch;
			Commit = commit;
		}
		public Version Version { get; }
		public IRevLine Branch { get; }
		public ICommitInfo Commit { get; }
	}
}
