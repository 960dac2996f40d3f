namespace Zenranix.Modeler.Storage.Mpr;

/// <summary>
/// The result of computing statistics.
/// </summary>
public record StatsResult(StatsCategory[] Categories)
{
}
