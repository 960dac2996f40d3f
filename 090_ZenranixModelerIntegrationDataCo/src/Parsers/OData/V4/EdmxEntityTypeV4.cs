/*
 * Wraps an OData v4 entity type and exposes its name parts, key, stream flag and properties as
 * IEdmxProperty wrappers built by EdmxPropertyV4.Create. Equality rests on the full name.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxEntityTypeV4 : EdmxTypeV4, IEdmxEntityType
{
    [NotNull] private readonly IEdmEntityType elementType;

    public EdmxEntityTypeV4([NotNull] IEdmModel model, [NotNull] IEdmEntityType elementType) : base(model, elementType)
    {
        this.elementType = elementType;
    }

    public string Name => elementType.Name;

    public string FullName => elementType.FullName();

    public string Namespace => elementType.Namespace;

    /// <summary>
    /// An entity type with no key yields an empty sequence, not null.
    /// </summary>
    public IEnumerable<IEdmxProperty> Key =>
        elementType.Key()?.Select(property => EdmxPropertyV4.Create(model, property)) ?? Enumerable.Empty<IEdmxProperty>();

    public bool HasStream => elementType.HasStream;

    public IEnumerable<IEdmxProperty> Properties
    {
        get
        {
            var properties = GetProperties(elementType);
            // Walks up the chain of base types, adding each ancestor's structural properties in
            // front. Example: if C derives from B, which derives from A, the result is A's
            // structural properties, then B's structural properties, then all of C's declared
            // properties, navigation ones included.
            for (var baseType = elementType.BaseEntityType(); baseType is not null; baseType = baseType.BaseEntityType()) properties = GetProperties(baseType, EdmPropertyKind.Structural).Concat(properties);
            return properties;
        }
    }

    public override bool Equals(object? obj)
    {
        return obj is EdmxEntityTypeV4 other && FullName.Equals(other.FullName);
    }

    public override int GetHashCode()
    {
        return FullName.GetHashCode();
    }

    private IEnumerable<EdmxPropertyV4> GetProperties(IEdmEntityType entityType, EdmPropertyKind? kind = null)
    {
        var properties = entityType.DeclaredProperties;
        if (kind is not null) properties = properties.Where(p => p.PropertyKind == kind.Value);
        return properties.Select(declaredProperty => EdmxPropertyV4.Create(model, declaredProperty));
    }
}
