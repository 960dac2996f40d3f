/*
 * Thrown when a dynamic lookup finds no value; the message joins the navigator's path and the
 * requested name, e.g. "/App(g)/Foo".
 */
using Zenranix.Governance.Project.Mpr.Navigators;

namespace Zenranix.Governance.Project.Mpr;

public class MprLookupException(MprNavigator mprNavigator, string requestedProperty)
    : Exception($"Unable to lookup value for: {mprNavigator.Path}/{requestedProperty}")
{
    public MprNavigator MprNavigator { get; } = mprNavigator;
    public string RequestedProperty { get; } = requestedProperty;
}
