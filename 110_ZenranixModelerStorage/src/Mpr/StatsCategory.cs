namespace Zenranix.Modeler.Storage.Mpr;

/// <summary>
/// A part of a statistics result.
/// </summary>
public record StatsCategory(string Name, StatsDetail[] Details)
{
}
