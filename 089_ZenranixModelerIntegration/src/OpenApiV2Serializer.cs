/*
 * Converts a SwaggerSchema to JSON text with Newtonsoft.Json, using camel-case property names,
 * leaving out null values and writing enums as camel-case strings.
 */
using Zenranix.Modeler.Integration.OpenApi;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.Integration;

internal static class OpenApiV2Serializer
{
    /// <summary>
    /// Builds a new settings object on every access; dictionary keys keep their original casing
    /// because ProcessDictionaryKeys is off.
    /// </summary>
    public static JsonSerializerSettings JsonSerializerSettings =>
        new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false }
            },
            NullValueHandling = NullValueHandling.Ignore,
            Converters =
            {
                new StringEnumConverter(new CamelCaseNamingStrategy(), true)
            }
        };

    public static string Serialize(this SwaggerSchema swaggerSchema)
    {
        using var textWriter = new StringWriter();
        var serializer = JsonSerializer.Create(JsonSerializerSettings);
        serializer.Serialize(textWriter, swaggerSchema);
        return textWriter.ToString();
    }
}
