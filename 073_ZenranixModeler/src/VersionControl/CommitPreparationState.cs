/*
 * Mutable bag of flags and file changes gathered while preparing a commit; the process result
 * starts as success, so later steps only overwrite it on error.
 */
namespace Zenranix.Modeler.VersionControl
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Core.VersionControl;
	using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
	using Zenranix.Modeler.Utility;

	internal class CommitPreparationState
	{
		public CommitPreparationState()
		{
			this.ProcessResult = NewResult.Ok();
		}

		public bool IsUpdateNecessary { get; set; }

		public bool CanCommitLocally { get; set; }

		public IEnumerable<FileChange> FileChanges { get; set; }

		public Result<Nothing, VersionControlError> ProcessResult { get; set; }
	}
}
