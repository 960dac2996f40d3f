/*
 * Outcome of a commit: its state, plus a revision only when the two-argument constructor is used,
 * otherwise Revision stays null.
 */
namespace Zenranix.Modeler.VersionControl
{
	using Zenranix.Modeler.Core.VersionControl;

	public class CommitResult
	{
		public CommitResult(CommitResultState state)
		{
			this.State = state;
		}

		public CommitResult(CommitResultState state, Revision revision)
			: this(state)
		{
			this.Revision = revision;
		}

		public CommitResultState State { get; }

		public Revision Revision { get; private set; }
	}
}
