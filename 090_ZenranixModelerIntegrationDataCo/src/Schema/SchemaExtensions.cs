using System.Linq;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public static class SchemaExtensions
{
    public static IEntity GetEntityById(this ISchema schema, RemoteId remoteEntityId)
    {
        // Returns the first match or null; entities without an entity set never match, because
        // their RemoteIdentifier is null.
        return schema.Entities.FirstOrDefault(x => x.RemoteIdentifier == remoteEntityId);
    }

    /// <summary>
    /// Looks an entity up by its remote id in string form (see RemoteId.GetRemoteIdAsString), or
    /// by its name when no entity has that id; null when neither matches.
    /// </summary>
    public static IEntity GetEntityByIdOrName(this ISchema schema, string remoteEntityIdOrName)
    {
        return schema.Entities.FirstOrDefault(x => x.RemoteIdentifier.GetRemoteIdAsString() == remoteEntityIdOrName)
               ?? schema.Entities.FirstOrDefault(x => x.Name == remoteEntityIdOrName);
    }

    public static IEnumeration GetSchemaEnumeration(this ISchema schema, EnumerationZenranixType enumType)
    {
        // Matches on full name, so enumerations with the same short name in different namespaces
        // stay distinct.
        return schema.Enumerations.FirstOrDefault(e => e.FullName == enumType.EnumerationFullName);
    }
}
