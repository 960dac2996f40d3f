namespace Zenranix.Modeler.Storage.Mpr;

/// <summary>
/// Statistics of one particular thing, for example the amount of bytes for strings in a table.
/// </summary>
public record StatsDetail(string Name, int TotalBytes, int Occurrences = -1)
{
}
