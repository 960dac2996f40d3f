/*
 * Sequence flow between two microflow objects, identified by origin and destination id. Json.NET
 * serializes FlowType by its name instead of its number.
 */
using Zenranix.Modeler.ObleVio.MarsService.Model.PropertyTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public interface IMxFlow
    {
        string Id { get; }

        string OriginId { get; set; }

        string DestinationId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        FlowType FlowType { get; set; }
    }
}
