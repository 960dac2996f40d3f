/*
 * Maps Zenranix type references onto schema entities, local enumerations and domain-model
 * entities, and tests whether a type reference matches a modeler data type. Entity and list
 * references are handled alike through the entity they carry; any other reference yields null or
 * an empty option. Lookups go through a remote entity source document, and alignment checks
 * resolve ids through the given context.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using DataTypeKind = Zenranix.Modeler.Common.DataTypeKind;

namespace Zenranix.Modeler.Integration;

internal static class ZenranixTypeExtensions
{
    /// <summary>
    /// Returns the carried schema entity for entity and list references, and null for every other
    /// reference kind.
    /// </summary>
    public static DataContract.Schema.IEntity? SchemaEntity(this IZenranixType typeReference) => typeReference switch
    {
        EntityZenranixType entityType => entityType.Entity,
        ListZenranixType listType => listType.Entity,
         _  => null,
    };

    public static Option<Enumerations.IEnumeration> LocalEnumeration(this EnumerationZenranixType typeReference, RemoteEntitySourceDocument remoteEntitySourceDocument)  
    {
        // A reference not found in the document's schema gives None without calling
        // GetEnumeration.
        if (remoteEntitySourceDocument.Schema.GetSchemaEnumeration(typeReference) is { } enumeration)
        {
            return remoteEntitySourceDocument.GetEnumeration(enumeration);
        }
        return Option.None;
    }

    public static bool IsAlignedWith(this IZenranixType zenranixType, DataType dataType, IHasContext context, ConsumedODataServiceIdentifier consumedODataServiceId)
    {
        // Each arm needs both the reference kind and the data type kind to match, except
        // primitives, which compare by value whatever the kind.
        return (zenranixType, dataType.Kind) switch
        {
            (EnumerationZenranixType enumerationZenranixType, DataTypeKind.Enumeration) => IsEnumerationSourceOf(enumerationZenranixType.EnumerationFullName),
            (IPrimitiveZenranixType primitive, _) => primitive.ToSimpleDataType() == dataType,
            (EntityZenranixType entityType, DataTypeKind.Object) => IsEntitySourceOf(entityType.Entity),
            (ListZenranixType listType, DataTypeKind.List) => IsEntitySourceOf(listType.Entity),
            _ => false,
        };

        bool IsEntitySourceOf(DataContract.Schema.IEntity entity)
        {
            // A missing id, an unresolved reference or a non-OData source leaves null here, so the
            // comparison below fails for a non-null service id.
            var entitySource = dataType.EntityId?.Resolve(context)?.Source as IODataEntitySource;
            // Both the consuming service and the remote identifier must match.
            return entitySource?.SourceDocumentId == consumedODataServiceId && entitySource?.RemoteId == entity.RemoteIdentifier;
        }

        bool IsEnumerationSourceOf(string enumerationFullName)
        {
            // The enumeration counterpart of the entity check: service id and remote name must
            // both match.
            var oDataRemoteEnumerationSource = dataType.EnumerationId?.Resolve(context)?.RemoteSource as ODataRemoteEnumerationSource;
            return oDataRemoteEnumerationSource?.ConsumedODataServiceId == consumedODataServiceId && oDataRemoteEnumerationSource?.RemoteName == enumerationFullName;
        }
    }

    /// <summary>
    /// Same dispatch as SchemaEntity, but the entity is looked up in the document.
    /// </summary>
    public static Option<DomainModels.IEntity> DomainModelEntity(this IZenranixType typeReference, RemoteEntitySourceDocument remoteEntitySourceDocument)
    {
        return typeReference switch
        {
            EntityZenranixType entityType => remoteEntitySourceDocument.GetEntity(entityType.Entity),
            ListZenranixType listType => remoteEntitySourceDocument.GetEntity(listType.Entity),
            _ => Option.None,
        };
    }
}
