/*
 * Writes the JSON service document as indented text. The result is one object with "@context" set
 * to the service's token metadata URI and a "value" array holding one entry per entity set. For
 * example, an entity set exposed as "Customers" yields {"name": "Customers", "url": "Customers"}.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[Service(typeof(IJsonServiceFeedBuilder))]
public class JsonServiceFeedBuilder : IJsonServiceFeedBuilder
{
    private const string CONTEXT_PROPERTY = "@context";
    private const string VALUE_PROPERTY = "value";
    private const string NAME_PROPERTY = "name";
    private const string URL_PROPERTY = "url";

    public string Build(PublishedODataService service)
    {
        var stringWriter = new StringWriter();
        // The text is read only after the using block, because disposing the JsonTextWriter
        // flushes it. StringWriter still returns its text after being closed.
        using (var jsonWriter = new JsonTextWriter(stringWriter))
        {
            jsonWriter.Formatting = Formatting.Indented;

            jsonWriter.WriteStartObject();
            WriteContext(service, jsonWriter);
            WriteValue(service, jsonWriter);
            jsonWriter.WriteEndObject();
        }

        return stringWriter.ToString();
    }

    private void WriteContext(PublishedODataService service, JsonTextWriter writer)
    {
        writer.WritePropertyName(CONTEXT_PROPERTY);
        writer.WriteValue(service.TokenMetadataUri);
    }

    private void WriteValue(PublishedODataService service, JsonTextWriter writer)
    {
        writer.WritePropertyName(VALUE_PROPERTY);
        writer.WriteStartArray();
        service.EntitySets.ForEach(entitySet => WriteEntitySets(writer, entitySet));
        writer.WriteEndArray();
    }

    private void WriteEntitySets(JsonTextWriter writer, EntitySet entitySet)
    {
        writer.WriteStartObject();
        writer.WritePropertyName(NAME_PROPERTY);
        writer.WriteValue(entitySet.ExposedName);
        writer.WritePropertyName(URL_PROPERTY);
        // The url is the same relative exposed name as the name.
        writer.WriteValue(entitySet.ExposedName);
        writer.WriteEndObject();
    }
}
