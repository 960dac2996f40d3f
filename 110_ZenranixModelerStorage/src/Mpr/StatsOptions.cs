namespace Zenranix.Modeler.Storage.Mpr;

/// <summary>
/// Options for computing statistics.
/// </summary>
public record StatsOptions(
	/// <summary>
	/// Strings are not counted individually. Rather, the total number of bytes is counted: Length * 2.
	/// However, if the length is above this threshold, then they are counted individually.
	/// Avoids running out of memory, also a reasonable approximation for very large strings.
	/// </summary>
	int BigStringThreshold,
	/// <summary>
	/// BLOBs are not counted individually. Rather, the total number of bytes is counted: Length.
	/// However, if the length is above this threshold, then they are counted individually.
	/// Avoids running out of memory, also a reasonable approximation for very large BLOBs.
	/// </summary>
	int BigBlobThreshold)
{
}
