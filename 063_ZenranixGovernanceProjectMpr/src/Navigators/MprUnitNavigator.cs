/*
 * Navigates a single unit: Container returns the navigator it was reached from, and other names
 * resolve to child units first, then to the unit's own contents.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class MprUnitNavigator : MprNavigator
{
    /// <summary>
    /// Position among sibling units with the same containment name, shown in the path as "[i]".
    /// </summary>
    private readonly int? listIndex;
    private readonly MprUnit unit;

    protected override Option<Guid> Id => unit.UnitID;
    protected internal override MprUnit Unit => unit;
    /// <summary>
    /// E.g. parent path "/App(p)", containment "Modules", index 0 and ID u give
    /// "/App(p)/Modules[0]/u".
    /// </summary>
    public override string Path => $"{Parent!.Path}/{unit.ContainmentName}{(listIndex != null ? $"[{listIndex}]" : "")}/{Id.Value}";

    protected internal MprUnitNavigator(MprNavigator parent, MprUnit unit, int? index = null) : base(parent)
    {
        this.unit = unit;
        listIndex = index;
    }

    protected override bool InternalTryGetMember(string name, ref object? result)
    {
        if (base.InternalTryGetMember(name, ref result))
        {
            return true;
        }
     
        if (name == "Container")
        {
            result = Parent;
            return true;
        }
    
        return UnitNavigator.TryNavigateContainer(name, out result) ||
               ContentsNavigator.TryNavigateContents(name, unit.Contents.Properties, out result);
    }
}
