/*
 * Newtonsoft converter for string members that hold JSON text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public class RawJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var raw = value as string;
            if (raw != null)
            {
                // The string is wrapped in quotes with no escaping, so it must already be valid
                // JSON string content.
                writer.WriteRawValue("\"" + raw + "\"");
            }
        }

        public override object ReadJson(JsonReader reader,
            System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Any token is accepted; an object or array is kept as its JSON text.
            return JToken.Load(reader).ToString();
        }

        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
