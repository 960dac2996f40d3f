/*
 * Maps the package.json fields the JavaScript actions scanner reads onto properties by JSON name.
 * An author converter accepts either a plain string or an object and keeps only that object's
 * name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Governance.WebUI;

public class NodeModulePackage(
    string author,
    string? description,
    string? license,
    string? name,
    string version
    )
{
    [JsonProperty("author")]
    [JsonConverter(typeof(AuthorConverter))]
    public string Author { get; set; } = author;

    [JsonProperty("description")]
    public string? Description { get; } = description;

    [JsonProperty("license")]
    public string? License { get; } = license;

    [JsonProperty("name")]
    public string? Name { get; } = name;

    /// <summary>
    /// This is declared non-nullable, yet it is null when package.json has no version, which the
    /// scanner checks.
    /// </summary>
    [JsonProperty("version")]
    public string Version { get; } = version;
}

public class AuthorConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        if (reader.Value is string)
        {
            return reader.Value;
        }

        // For an author object such as {"name":"x","email":"y"} this returns "x", and an object
        // without a name gives an empty string.
        return JObject.Load(reader).GetValue("name")?.ToString() ?? "";
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        // A null value writes nothing at all, not even a JSON null.
        if (value == null)
        {
            return;
        }

        // The value is written as a JSON string, quoted and escaped.
        writer.WriteValue((string)value);
    }
}
