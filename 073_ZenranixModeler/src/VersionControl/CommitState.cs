/*
 * Mutable state carried through a commit, holding the message, metadata, branch, push kind,
 * progress flags and the tracker.
 */
namespace Zenranix.Modeler.VersionControl
{
	using Zenranix.Modeler.Collaboration;
	using Zenranix.Modeler.Core.VersionControl;
	using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
	using Zenranix.Modeler.Utility;

	public class CommitState
	{
		/// <summary>
		/// Defaults are an empty message, no metadata and a successful process result, so a fresh
		/// state reports success until a step records an error.
		/// </summary>
		public CommitState()
		{
			this.Message = string.Empty;
			this.Metadata = null;
			this.ProcessResult = NewResult.Ok();
		}

		public string Message { get; set; }

		public RevisionMetadata Metadata { get; set; }

		public bool IsUpdateNecessary { get; set; }

		public Revision Revision { get; set; }

		public bool IsCollaborationCommitInProgress { get; set; }

		public bool IsWorkingCopyOutdated { get; set; }

		public string BranchFullName { get; set; }

		public CommitProcessTracker CommitProcessTracker { get; set; }

		public PushKind PushKind { get; set; }

		public Result<Nothing, VersionControlError> ProcessResult { get; set; }
	}
}
