using System.Collections.Generic;
using System.Linq;
using CycloneDX.Models;

namespace Zenranix.Governance.CycloneDX;

/// <summary>
/// A component of a bill of materials with the component it is nested in (null at the top level).
/// </summary>
public record BomComponent(Component Component, Component? Parent);

public static class BomExtensions
{
    /// <summary>
    /// Every component of the bill of materials, nested ones included (depth first), that the
    /// predicate accepts; the metadata component is not one of them.
    /// </summary>
    public static IEnumerable<BomComponent> EnumerateAllComponents(this Bom bom, Func<BomComponent, bool> predicate) =>
        EnumerateComponents(bom.Components, null).Where(predicate);

    public static IEnumerable<BomComponent> EnumerateAllComponents(this Bom bom) => bom.EnumerateAllComponents(_ => true);

    private static IEnumerable<BomComponent> EnumerateComponents(IEnumerable<Component>? components, Component? parent)
    {
        foreach (var component in components ?? Enumerable.Empty<Component>())
        {
            yield return new BomComponent(component, parent);
            foreach (var nested in EnumerateComponents(component.Components, component))
            {
                yield return nested;
            }
        }
    }

    /// <summary>
    /// Sets the property of that name, replacing its value when the component has it already.
    /// </summary>
    public static void SetProperty(this Component component, string name, string value)
    {
        component.Properties ??= new List<Property>();
        var property = component.Properties.FirstOrDefault(p => p.Name == name);
        if (property == null)
        {
            component.Properties.Add(new Property { Name = name, Value = value });
        }
        else
        {
            property.Value = value;
        }
    }
}
