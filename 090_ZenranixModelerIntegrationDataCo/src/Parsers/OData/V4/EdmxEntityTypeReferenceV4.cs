/*
 * Wraps a type reference that points to an entity type, exposing the entity type's short Name and
 * its namespace-qualified EntityTypeFullName; the reference itself goes to the base class.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxEntityTypeReferenceV4 : EdmxTypeReferenceV4, IEdmxEntityTypeReference
{
    [NotNull] private readonly IEdmEntityType entityType;

    public EdmxEntityTypeReferenceV4([NotNull] IEdmModel model, [NotNull] IEdmTypeReference typeReference, [NotNull] IEdmEntityType entityType) : base(model, typeReference)
    {
        this.entityType = entityType;
    }

    public string Name => entityType.Name;

    public string EntityTypeFullName => entityType.FullName();
}
