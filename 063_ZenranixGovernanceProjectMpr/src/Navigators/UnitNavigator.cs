/*
 * Finds units directly contained by the navigator's unit under a given containment name, returning
 * them as indexed navigators, or null and false when none match.
 */
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class UnitNavigator(MprNavigator mprNavigator)
{
    public bool TryNavigateContainer(string name, out object? result)
    {
        var list = mprNavigator.Units
            .Where(u => u.ContainerID == mprNavigator.Unit.UnitID && u.ContainmentName == name)
            .Select((u, i) => new MprUnitNavigator(mprNavigator, u, i))
            .ToList();

        result = list.Any() ? list : null;
        return result != null;
    }
}
