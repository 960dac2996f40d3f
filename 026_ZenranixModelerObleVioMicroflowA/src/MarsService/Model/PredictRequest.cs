/*
 * Request body for a prediction: context, current graph, an optional result limit, the items to
 * predict and an activity-type whitelist. Whitelist entries are serialized as enum names, and
 * Limit is nullable so it can be left unset.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class PredictRequest
    {
        public MxContext Context { get; set; }

        public MarsMicroflowGraph MicroflowGraph { get; set; }

        public int? Limit { get; set; }

        public IEnumerable<string> Predict { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public IList<ActivityType> Whitelist { get; set; }
    }
}
