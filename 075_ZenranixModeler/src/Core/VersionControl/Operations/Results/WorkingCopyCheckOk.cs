/*
 * Immutable success result of a working-copy check. It holds the file changes found and two flags:
 * whether an update is needed and whether a local commit is possible.
 */
using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
	public sealed class WorkingCopyCheckOk
	{
		public WorkingCopyCheckOk(System.Collections.Generic.ICollection<FileChange> fileChanges, bool isUpdateNecessary,
															bool canCommitLocally)
		{
			this.FileChanges = fileChanges;
			this.IsUpdateNecessary = isUpdateNecessary;
			this.CanCommitLocally = canCommitLocally;
		}

		public System.Collections.Generic.ICollection<FileChange> FileChanges { get; }

		public bool IsUpdateNecessary { get; }

		public bool CanCommitLocally { get; }
	}
}
