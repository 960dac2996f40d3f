/*
 * Records a pointer whose target object could not be found, keeping the navigator, property name
 * and list position.
 */
using Zenranix.Governance.Project.Mpr.Navigators;

namespace Zenranix.Governance.Project.Mpr;

public class MissingPointer(MprNavigator mprNavigator, string propertyName, int? listIndex)
{
    public MprNavigator MprNavigator { get; } = mprNavigator;
    public string PropertyName { get; } = propertyName;
    public int? ListIndex { get; } = listIndex;
}
