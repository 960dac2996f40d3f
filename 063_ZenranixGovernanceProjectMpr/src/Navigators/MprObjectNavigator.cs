/*
 * Navigates one object owned by a unit: it reuses its parent's unit for pointer resolution, adds a
 * Container link to the nearest enclosing unit navigator, and otherwise reads the object's own
 * properties.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class MprObjectNavigator : MprNavigator
{
    private readonly string propertyName;
    private readonly int? listIndex;
    private readonly MprObject mprObject;

    protected override Option<Guid> Id => mprObject.ID;
    protected internal override MprUnit Unit => Parent!.Unit;
    
    /// <summary>
    /// Walks up Parent links until the first MprUnitNavigator ancestor.
    /// </summary>
    private MprUnitNavigator Container
    {
        get
        {
            var current = Parent;
            while (current is not MprUnitNavigator)
            {
                current = current!.Parent;
            }

            return (MprUnitNavigator)current;
        }
    }
    /// <summary>
    /// E.g. parent path P, property "Items", index 2 and ID g give "P/Items[2]/g".
    /// </summary>
    public override string Path => $"{Parent!.Path}/{propertyName}{(listIndex.HasValue ? $"[{listIndex}]" : "")}/{Id.Value}";

    internal MprObjectNavigator(MprNavigator parent, string propertyName, MprObject mprObject, int? listIndex = null)
        : base(parent)
    {
        this.propertyName = propertyName;
        this.listIndex = listIndex;
        this.mprObject = mprObject;
    }

    protected override bool InternalTryGetMember(string name, ref object? result)
    {
        // Base names come first, so an object property called Project or Id is never reached.
        if (base.InternalTryGetMember(name, ref result))
        {
            return true;
        }

        if (name == "Container")
        {
            result = Container;
            return true;
        }

        return ContentsNavigator.TryNavigateContents(name, mprObject.Properties, out result);
    }
}
