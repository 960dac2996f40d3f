using System.ComponentModel;

namespace Zenranix.Modeler.Packages
{
	/// <summary>
	/// The available data snapshot types used in packaging.
	/// </summary>
	public enum DataSnapshotType
	{
		/// <summary>
		/// Does not export the local data snapshot or clear the existing remote data snapshot.
		/// </summary>
		[Description(@"No data")]
		None,

		/// <summary>
		/// Exports the existing data snapshot.
		/// </summary>
		[Description(@"Existing snapshot")]
		Existing,

		/// <summary>
		/// Calculates a new data snapshot from the current environment data in the Modeler and exports it.
		/// </summary>
		[Description(@"New snapshot from current database")]
		New,
	}
}
