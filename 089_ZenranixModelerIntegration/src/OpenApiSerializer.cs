/*
 * Turns an OpenAPI element into OpenAPI 3.0 JSON text by serializing it into a memory stream
 * through the private overload, which picks a writer by format, then reading the stream back.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.OpenApi;
using Microsoft.OpenApi.Extensions;
using Microsoft.OpenApi.Interfaces;
using Microsoft.OpenApi.Writers;

namespace Zenranix.Modeler.Integration;

// Mimics the JSON serialization of Microsoft.OpenApi.OpenApiSerializableExtensions
internal static class OpenApiSerializer
{
    public static string Serialize<T>(this T element, bool terseOutput) where T : IOpenApiSerializable
    {
        using var memoryStream = new MemoryStream();
        element.Serialize(memoryStream, OpenApiSpecVersion.OpenApi3_0, OpenApiFormat.Json, null, terseOutput);
        // Writing leaves the position at the end, so without this rewind ReadToEnd would return an
        // empty string.
        memoryStream.Position = 0;
        using var streamReader = new StreamReader(memoryStream);
        var result = streamReader.ReadToEnd();
        return result;
    }

    static void Serialize<T>(this T element, Stream stream, OpenApiSpecVersion specVersion, OpenApiFormat format, OpenApiWriterSettings settings, bool terseOutput)
        where T : IOpenApiSerializable
    {
        // Invariant culture keeps numbers formatted the same whatever the current thread's culture
        // is.
        var streamWriter = new FormattingStreamWriter(stream, CultureInfo.InvariantCulture);

        // Only the JSON writer receives terseOutput; the YAML writer ignores it, and any other
        // format value throws.
        IOpenApiWriter writer = format switch
        {
            OpenApiFormat.Json => new OpenApiJsonWriter(streamWriter, settings, terseOutput),
            OpenApiFormat.Yaml => new OpenApiYamlWriter(streamWriter, settings),
            _ => throw new ArgumentOutOfRangeException(nameof(format), format, null),
        };

        element.Serialize(writer, specVersion);
    }
}
