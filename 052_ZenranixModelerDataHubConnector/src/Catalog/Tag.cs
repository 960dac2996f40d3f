/*
 * A single named tag attached to a Data entry.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Tag
    {
        public string Name { get; set; }
    }
}
