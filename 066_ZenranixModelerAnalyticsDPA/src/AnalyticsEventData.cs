/*
 * Wraps an already-serialized JSON payload together with the target database name, table name and
 * a last-request flag, and turns the whole envelope into one JSON string for posting.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.Analytics.DPA
{
    internal class AnalyticsEventData
    {
        [JsonProperty("databaseName")]
        public string DatabaseName { get; set; }

        [JsonProperty("tableName")]
        public string TableName { get; set; }

        [JsonProperty("lastRequestInBatch")]
        public bool LastRequestInBatch { get; set; }

        /// <summary>
        /// JRaw is written out verbatim, so the string stored here must already be valid JSON; it
        /// ends up as a nested value, not as a quoted string.
        /// </summary>
        [JsonProperty("data")]
        public Newtonsoft.Json.Linq.JRaw Data { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Settings);
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters = { new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal } }
        };
    }
}
