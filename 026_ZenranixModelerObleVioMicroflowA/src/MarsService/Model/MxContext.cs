/*
 * Context for a prediction: parameter types and callers. The constructor starts both lists empty,
 * so a default instance has non-null lists. Parameters are serialized as enum names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class MxContext
    {
        public MxContext()
        {
            Parameters = new List<MxType>();
            Callers = new List<MxCaller>();
        }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public IList<MxType> Parameters { get; set; }

        public IList<MxCaller> Callers { get; set; }
    }
}
