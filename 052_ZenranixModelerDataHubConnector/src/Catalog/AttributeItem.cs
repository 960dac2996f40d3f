/*
 * A catalog item for one attribute, carrying its type as text.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class AttributeItem : Item
    {
        public string EdmxType { get; set; }
    }
}
