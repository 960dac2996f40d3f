/*
 * One prediction result: a flow id, the predicted object items, and probabilities read from and
 * written to the JSON key probs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class PredictionResult
    {
        public string FlowId { get; set; }

        public IReadOnlyList<MxObjectItem> Objects { get; set; }

        [JsonProperty("probs")] public IReadOnlyList<double> Probabilities { get; set; }
    }
}
