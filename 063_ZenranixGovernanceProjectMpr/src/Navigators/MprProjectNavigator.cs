/*
 * Navigator for the project unit itself, reached through the Project member; its path is
 * "/App(id)".
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class MprProjectNavigator(MprNavigator root) : MprNavigator(root)
{
    protected override Option<Guid> Id => Project.UnitID;
    public override string Path => $"/App({Id.Value})";

    protected override bool InternalTryGetMember(string name, ref object? result)
    {
        if (name == "Container")
        {
            // cuz you dont have one..
            return false;
        }

        if (base.InternalTryGetMember(name, ref result))
        {
            return true;
        }

        // Child units are tried before contents, so a containment name that matches both resolves
        // to the units.
        return UnitNavigator.TryNavigateContainer(name, out result) ||
               ContentsNavigator.TryNavigateContents(name, Project.Contents.Properties, out result);
    }
}
