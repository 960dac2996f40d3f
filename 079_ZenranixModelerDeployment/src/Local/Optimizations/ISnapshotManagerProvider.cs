
/*
 * Contract for getting the snapshot manager; SnapshotManagerProvider may return null.
 */
namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	internal interface ISnapshotManagerProvider {
		ISnapshotManager GetSnapshotManager();
	}
}
