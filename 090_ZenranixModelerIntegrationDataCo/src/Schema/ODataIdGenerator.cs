/*
 * Builds association ids as parentId/parentProp_childId/childProp, so "Orders", "Lines", "Lines"
 * and "Order" give "Orders/Lines_Lines/Order". Null parts become empty text.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public static class ODataIdGenerator
{
    public static string GenerateAssociationId(string parentEntityId, string parentNavigationPropertyName, string childEntityId, string childNavigationPropertyName)
    {
        return $"{parentEntityId}/{parentNavigationPropertyName}_{childEntityId}/{childNavigationPropertyName}";
    }
}
