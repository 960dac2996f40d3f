using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public interface IMxFlow
    {
        string Id { get; }
        string OriginId { get; set; }
        string DestinationId { get; set; }

        /// <summary>
        /// Serialized as the enum name rather than its number, so renaming a FlowType member
        /// changes the JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        FlowType FlowType { get; } // read-only here: the LogicBot flows fix their type; MxFlow keeps its own setter
    }
}
