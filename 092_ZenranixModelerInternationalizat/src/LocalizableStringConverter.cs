/*
 * A JSON converter that writes a LocalizableString as its localized text only. Reading always
 * throws, because written text could not be told apart from an original.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Zenranix.Modeler.Internationalization;

public class LocalizableStringConverter : JsonConverter<LocalizableString>
{
    public override LocalizableString Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        throw new NotImplementedException("It is not possible to deserialize objects with LocalizableString fields by default, as it would be ambiguous whether the value is translated or a original.");
    }

    public override void Write(Utf8JsonWriter writer, LocalizableString value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.LocalizedValue);
    }
}
