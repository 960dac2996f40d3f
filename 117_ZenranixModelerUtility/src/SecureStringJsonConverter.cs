/*
 * Newtonsoft.Json converter that only reads: a JSON string becomes a SecureString, and CanWrite
 * false keeps the serializer from calling WriteJson.
 */
using System.Security;

namespace Zenranix.Modeler.Utility;

using Newtonsoft.Json;

public class SecureStringJsonConverter : JsonConverter
{
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(SecureString);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (!this.CanConvert(objectType))
        {
            return null;
        }

        // Any token whose value is not a string, such as a number or a JSON null, deserializes to
        // null.
        if (reader.ValueType != typeof(string))
        {
            return null;
        }

        return SecureStringUtil.ToSecureString(reader.Value.ToString());
    }
}
