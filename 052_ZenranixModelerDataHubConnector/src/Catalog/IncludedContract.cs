/*
 * A contract included by a Contract; it holds only its value.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class IncludedContract
    {
        public string Value { get; set; }
    }
}
