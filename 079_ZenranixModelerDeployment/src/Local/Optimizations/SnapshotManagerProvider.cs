
/*
 * Returns the local runner's snapshot manager from the ModelerGui singleton, or null while no
 * ModelerGui instance exists.
 */
namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	class SnapshotManagerProvider : ISnapshotManagerProvider {
		#region ISnapshotManagerProvider Members

		public ISnapshotManager GetSnapshotManager() {
			return ModelerGui.Instance == null ? null : ModelerGui.Instance.LocalRunner.SnapshotManager;
		}

		#endregion
	}
}
