/*
 * A role allowed by a security scheme, with its name and ID.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class MxAllowedRole
    {
        public string Name { get; set; }

        public string ID { get; set; }
    }
}
