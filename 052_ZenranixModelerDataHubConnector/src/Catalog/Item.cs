/*
 * Abstract base for catalog items. The attribute sends its JSON reading through ItemConverter,
 * which picks the concrete subclass.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    [JsonConverter(typeof(ItemConverter))]
    public abstract class Item
    {
        public string Name { get; set; }

        public string Type { get; set; }
    }
}
