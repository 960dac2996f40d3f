/*
 * Describes which units a lookup targets: every unit, a given set of IDs, or one container's
 * children, each as its own sealed record case built through the static factories.
 */
namespace Zenranix.Modeler.Storage.Mpr.Storage;

internal abstract record UnitQuery
{
    public static UnitQuery AllUnits { get; } = new AllUnits();
    public static UnitQuery SelectedUnits(IEnumerable<Guid> unitIDs) => new SelectedUnits(unitIDs);
    /// <summary>
    /// Wraps the one ID in a one-element array so it uses the same set-based case.
    /// </summary>
    public static UnitQuery SelectedUnits(Guid unitID) => new SelectedUnits(new[] { unitID });
    public static UnitQuery ChildUnits(Guid containerID) => new ChildUnits(containerID);
}

internal sealed record AllUnits : UnitQuery;
internal sealed record SelectedUnits(IEnumerable<Guid> UnitIDs) : UnitQuery;
internal sealed record ChildUnits(Guid ContainerID) : UnitQuery;
