/*
 * Root of a dynamic navigation tree over a loaded mpr: member access and string indexing both
 * resolve through InternalTryGetMember, which subclasses extend for units, objects and the
 * project. Every navigator shares the parsed info and project unit with its parent, while the unit
 * and contents helpers are created lazily per instance. A name that cannot be resolved throws
 * MprLookupException instead of returning false, and TryGetValue turns that into an empty Option.
 */
using Zenranix.Modeler.Storage.Mpr;
using System.Dynamic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class MprNavigator : DynamicObject
{
    private readonly MprInfo info;
    private UnitNavigator? unitNavigator;
    private ContentsNavigator? contentsNavigator;

    protected internal MprNavigator? Parent { get; }
    protected MprUnit Project { get; }
    protected internal virtual MprUnit Unit => Project;
    protected UnitNavigator UnitNavigator => unitNavigator ??= new UnitNavigator(this);
    protected ContentsNavigator ContentsNavigator => contentsNavigator ??= new ContentsNavigator(this);

    protected virtual Option<Guid> Id => Project.UnitID;
    public virtual string Path => "/";
    public IEnumerable<MprUnit> Units => info.Units.Values;

    public MprNavigator(MprInfo info)
    {
        this.info = info;
        // The project is the unit that contains itself; without one, construction fails.
        Project = this.info.Units.Values.FirstOrDefault(IsProject)!;

        if (Project == null)
        {
            throw new MprAdapterException("Mpr did not contain a project.");
        }
    }

    protected MprNavigator(MprNavigator parent)
    {
        Parent = parent;
        info = parent.info;
        Project = parent.Project;
    }

    private static bool IsProject(MprUnit unit)
    {
        return unit.ContainerID == unit.UnitID;
    }

    public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object? result)
    {
        result = null;
        // Only a single string index is handled, as in nav["Name"]; anything else returns false
        // and the runtime binder raises its own error.
        if (indexes.Length != 1 || indexes[0] is not string name)
        {
            return false;
        }

        if (!InternalTryGetMember(name, ref result))
        {
            throw new MprLookupException(this, name);
        }

        return true;
    }

    public override bool TryGetMember(GetMemberBinder binder, out object? result)
    {
        result = null;
        var name = binder.Name;

        if (!InternalTryGetMember(name, ref result))
        {
            throw new MprLookupException(this, name);
        }

        return true;
    }

    protected virtual bool InternalTryGetMember(string name, ref object? result)
    {
        // Reachable from any navigator, so nav.A.B.Project jumps back to the root with a new
        // navigator each time.
        if (name == "Project")
        {
            result = new MprProjectNavigator(this);
            return true;
        }
        if (name == "Id")
        {
            var id = Id;
            if (!id.HasValue)
            {
                return false;
            }
            result = id.Value;
            return true;
        }

        return false;
    }

    public override string ToString()
    {
        var file = new FileInfo(info.FilePath);
        // Drops the last four characters of the file name, so "Shop.mpr" with path "/" gives
        // "[Shop]/".
        return $"[{file.Name[..^4]}]{Path}";
    }
    
    /// <summary>
    /// Only lookup failures become None; a wrong cast or any other error still throws.
    /// </summary>
    public static Option<T> TryGetValue<T>(dynamic? value, string property)
    {
        try
        {
            return (T)value[property];
        }
        catch (MprLookupException)
        {
            return Option.None;
        }
    }
}
