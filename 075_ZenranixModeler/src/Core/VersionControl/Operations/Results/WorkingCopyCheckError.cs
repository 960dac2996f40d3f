/*
 * Pairs the reason a working-copy check failed with a message, and both are fixed by the
 * constructor.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
	public enum WorkingCopyCheckErrorReason
	{
		/// <summary>
		/// This is the first member, so a default WorkingCopyCheckErrorReason value is Other.
		/// </summary>
		Other,
		NothingToCommit,
		Conflicted
	}

	public sealed class WorkingCopyCheckError
	{
		public WorkingCopyCheckError(WorkingCopyCheckErrorReason reason, string errorMessage)
		{
			this.Reason = reason;
			this.ErrorMessage = errorMessage;
		}

		public WorkingCopyCheckErrorReason Reason { get; }

		public string ErrorMessage { get; }
	}
}
