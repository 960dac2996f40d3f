/*
 * Resolves named properties of a unit or object into navigation values: primitives as raw values,
 * owned objects as child navigators, and pointers by looking up the target among all objects
 * nested anywhere in the same unit. The object index is built lazily on the first pointer lookup
 * by flattening the unit's contents recursively, and is then cached for the lifetime of this
 * instance. Pointers whose target isn't in that unit come back as MissingPointer rather than
 * failing.
 */
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Governance.Project.Mpr.Navigators;

public class ContentsNavigator
{
    private readonly MprUnit unit;
    private readonly MprNavigator source;

    /// <summary>
    /// Every owned object in the unit at any depth; e.g. property A holding X, whose property B
    /// lists Y and Z, yields X, Y, Z.
    /// </summary>
    private List<MprObject>? objectCache;

    private Dictionary<Guid, MprObject>? objectsById;

    private IEnumerable<MprObject> ObjectsInUnit
    {
        get
        {
            if (objectCache != null)
            {
                return objectCache;
            }

            var containersOrList = GetProperties(unit.Contents.Properties)
                .Where(p => !p.IsPointer && !p.IsPrimitive)
                .Select(p => p.Value).ToList();

            objectCache = containersOrList
                .OfType<MprObject>()
                .Concat(containersOrList.OfType<List<MprObject>>().SelectMany(l => l))
                .ToList();
            
            return objectCache;
        }
    }

    /// <summary>
    /// Keyed by object ID; ToDictionary throws if two objects in the unit share an ID.
    /// </summary>
    private IReadOnlyDictionary<Guid, MprObject> ObjectsInUnitById =>
        objectsById ??= ObjectsInUnit.ToDictionary(o => o.ID);

    internal ContentsNavigator(MprUnitNavigator unitNavigator)
    {
        unit = unitNavigator.Unit;
        source = unitNavigator;
    }
    internal ContentsNavigator(MprNavigator source)
    {
        unit = source.Unit;
        this.source = source;
    }
    
    /// <summary>
    /// Returns false only when no property has the name, so the caller can report a lookup failure;
    /// a found property always yields true.
    /// </summary>
    public bool TryNavigateContents(string name, IEnumerable<MprProperty> properties, out object? result)
    {
        result = null;
        var property = properties.FirstOrDefault(p => p.Name == name);

        if (property == null)
        {
            return false;
        }

        result = MapPropertyValue(property);

        return true;
    }

    private object MapPropertyValue(MprProperty property)
    {
        if (property.IsPrimitive)
        {
            return property.IsList 
                ? (List<object>)property.Value 
                : property.Value;
        }

        if (property.IsPointer)
        {
            // Pointer lists stay a deferred sequence, so each enumeration repeats the lookups;
            // index i records the position in the list.
            return property.IsList 
                ? ((List<Guid>)property.Value).Select((p, i) => MapGuidToUnitObject(property.Name, p, i)) 
                : MapGuidToUnitObject(property.Name, (Guid)property.Value);
        }

        if (!property.IsList)
        {
            return new MprObjectNavigator(source, property.Name, (MprObject)property.Value);
        }

        return ((List<MprObject>)property.Value)
            .Select((o, i) => new MprObjectNavigator(source, property.Name, o, i))
            .ToList();
    }

    private object MapGuidToUnitObject(string name, Guid id, int? index = null)
    {
        if (ObjectsInUnitById.TryGetValue(id, out var unitObject))
        {
            return new MprObjectNavigator(source, name, unitObject, index);
        }

        return new MissingPointer(source, name, index);
    }
    
    /// <summary>
    /// Depth-first and pre-order: each property is yielded before the properties of the object or
    /// objects it owns; pointers aren't followed, so references can't cause recursion.
    /// </summary>
    private static IEnumerable<MprProperty> GetProperties(IEnumerable<MprProperty> properties)
    {
        foreach (var property in properties)
        {
            yield return property;

            if (property.IsPrimitive || property.IsPointer)
            {
                continue;
            }

            if (property.IsList)
            {
                foreach (var p in ((List<MprObject>)property.Value)
                             .SelectMany(o => GetProperties(o.Properties)))
                {
                    yield return p;
                }
            }
            else
            {
                foreach (var p in GetProperties(((MprObject)property.Value).Properties))
                {
                    yield return p;
                }
            }
        }
    }
}
