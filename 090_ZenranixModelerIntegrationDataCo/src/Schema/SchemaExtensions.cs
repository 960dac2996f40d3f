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

    public static IEnumeration GetSchemaEnumeration(this ISchema schema, EnumerationZenranixType enumType)
    {
        // Matches on full name, so enumerations with the same short name in different namespaces
        // stay distinct.
        return schema.Enumerations.FirstOrDefault(e => e.FullName == enumType.EnumerationFullName);
    }
}
