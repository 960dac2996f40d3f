/*
 * Drives snapshot creation from the UI. It refuses when no data exists, asks before overwriting an
 * existing snapshot, creates the snapshot, and then offers to commit it right away.
 */
namespace Zenranix.Modeler.VersionControl
{
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;

	[Service]
	public class RevSnapshotterUI : IRevSnapshotterUI
	{
		private readonly IRevCommitter revCommitter;
		private readonly IRevSnapshotter revSnapshotter;
		private readonly IDialogs dialogs;

		public RevSnapshotterUI(IRevCommitter revCommitterFactory, IRevSnapshotter revSnapshotter, IDialogs dialogs)
		{
			this.revCommitter = revCommitterFactory;
			this.revSnapshotter = revSnapshotter;
			this.dialogs = dialogs;
		}

		#region Create snapshot

		public void CreateSnapshot(IProject project)
		{
			if (!this.revSnapshotter.DataExists(project))
			{
				this.dialogs.Info("Failed to add snapshot data because there is no data yet." +
					System.Environment.NewLine + System.Environment.NewLine + "Run your application locally to create data.");
				return;
			}
			// The overwrite warning appears only when a snapshot already exists; declining it
			// returns before anything is written.
			if (this.revSnapshotter.SnapshotExists(project) && !this.dialogs.AskWarning("A data snapshot already exists. Do you want to overwrite it?"))
				return;

			this.revSnapshotter.CreateSnapshot(project);
			// The optional commit uses an empty message and marks the operation as originating
			// from the system.
			if (this.dialogs.AskInfo("The data snapshot has been created. Do you want to commit now?"))
				this.revCommitter.Commit(project, "", RevOperationSource.System);
		}
		#endregion
	}
}
