using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Provides package and export related utils.
/// </summary>
public interface IPackageUtils
{
	/// <summary>
	/// Rescues the GUIDs of all the storage objects in <paramref name="oldModule"/>, and maps them to corresponding objects in <paramref name="newModule"/>.
	/// </summary>
	void RescueDataStorageGuids(IModule oldModule, IModule newModule);

	/// <summary>
	/// Rescues the StableIDs of primary units in <paramref name="oldModule"/>,
	/// and maps them to corresponding units in <paramref name="newModule"/>.
	/// </summary>
	void RescueStableIDs(IModule oldModule, IModule newModule);

	/// <summary>
	/// Rescues the StableIDs and GUIDs of primary units in <paramref name="oldModule"/>,
	/// and maps them to corresponding units in <paramref name="newModule"/>.
	/// </summary>
	void RescueIDs(IModule oldModule, IModule newModule);
}
