/*
 * Association multiplicity. StringEnumConverter uses the EnumMember texts, so "0..1" maps to
 * ZeroOrOne, "1" to One and "*" to Many.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MultiplicityEnum
    {
        [EnumMember(Value = "0..1")]
        ZeroOrOne,
        [EnumMember(Value = "1")]
        One,
        [EnumMember(Value = "*")]
        Many
    }
}
