/*
 * A named security type, plus a subclass that adds an AppStoreModuleId.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class SecurityType
    {
        public string Name { get; set; }
    }

    public class SecurityTypeMxID : SecurityType
    {
        public string AppStoreModuleId { get; set; }
    }
}
