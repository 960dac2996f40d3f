/*
 * One suppression entry for Newtonsoft.Json: the element kind, written by StringEnumConverter as
 * its enum name, and a Guid.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticAssistSuppression
    {
        [JsonProperty, JsonConverter(typeof(StringEnumConverter))]
        public TypeOfElement TypeOfElement { get; set; }

        [JsonProperty]
        public Guid Uuid { get; set; }
    }
}
