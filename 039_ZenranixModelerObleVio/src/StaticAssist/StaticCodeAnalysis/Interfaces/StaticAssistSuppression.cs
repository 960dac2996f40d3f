/*
 * A persisted suppression that names an element by its kind and Guid; the kind is written as its
 * enum member name, not as a number.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticAssistSuppression
    {
        [JsonProperty]
        [JsonConverter(typeof(StringEnumConverter))]
        public TypeOfElement TypeOfElement { get; set; }

        [JsonProperty]
        public Guid Uuid { get; set; }
    }
}
