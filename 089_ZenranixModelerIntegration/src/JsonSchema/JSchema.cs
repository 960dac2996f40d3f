/*
 * A small JSON schema model serialized with Newtonsoft.Json. JSchema opts members into
 * serialization in a fixed order, leaves out null scalars and empty collections, and keeps
 * unrecognized keywords in ExtensionData so they survive a round trip. Two converters handle
 * keywords whose JSON form varies: "type" may be one string or an array of strings, mapped onto
 * the JSchemaType flags, and "items" may be one schema or an array of them. Parse fills a new
 * instance from text, and ToString writes it back out indented.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    /// <summary>
    /// The JSON types a schema allows; flags, so one schema can allow several.
    /// </summary>
    [Flags]
    public enum JSchemaType
    {
        /// <summary>
        /// Each value is a distinct bit so types combine; for example String | Null is 65. None is
        /// what the reader returns when no name matches, and the writer writes it as an empty
        /// array.
        /// </summary>
        None = 0,
        String = 1,
        Number = 2,
        Integer = 4,
        Boolean = 8,
        Object = 16,
        Array = 32,
        Null = 64
    }

    /// <summary>
    /// A JSON schema as the schema generators and the OpenAPI documents here build it: type, format,
    /// title, description, properties, items, enum and any other keyword (in ExtensionData).
    /// It serializes to (and populates from) the plain JSON schema form; ToString gives that JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class JSchema
    {
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore, Order = 0)]
        [JsonConverter(typeof(JSchemaTypeConverter))]
        public JSchemaType? Type { get; set; }

        [JsonProperty("format", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Format { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string Title { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Description { get; set; }

        [JsonProperty("properties", Order = 4)]
        public IDictionary<string, JSchema> Properties { get; private set; } = new Dictionary<string, JSchema>();

        [JsonProperty("items", Order = 5)]
        [JsonConverter(typeof(JSchemaItemsConverter))]
        public IList<JSchema> Items { get; private set; } = new List<JSchema>();

        [JsonProperty("required", Order = 6)]
        public IList<string> Required { get; private set; } = new List<string>();

        [JsonProperty("enum", Order = 7)]
        public IList<JToken> Enum { get; private set; } = new List<JToken>();

        [JsonExtensionData]
        public IDictionary<string, JToken> ExtensionData { get; private set; } = new Dictionary<string, JToken>();

        /// <summary>
        /// Newtonsoft calls these ShouldSerialize methods by naming convention, so empty
        /// collections are left out. A new JSchema therefore writes as "{}".
        /// </summary>
        public bool ShouldSerializeProperties() => Properties.Count > 0;

        public bool ShouldSerializeItems() => Items.Count > 0;

        public bool ShouldSerializeRequired() => Required.Count > 0;

        public bool ShouldSerializeEnum() => Enum.Count > 0;

        /// <summary>
        /// Populates a new instance instead of deserializing into one, so the initialized
        /// collections are the ones that get filled.
        /// </summary>
        public static JSchema Parse(string json)
        {
            var schema = new JSchema();
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)))
            {
                JsonSerializer.CreateDefault().Populate(reader, schema);
            }
            return schema;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }

    /// <summary>
    /// Writes a single type as a string and several as an array of strings, as JSON schema does.
    /// </summary>
    internal class JSchemaTypeConverter : JsonConverter
    {
        /// <summary>
        /// Only single-bit values are listed, and their order sets the order of names in the
        /// output, for example "string" before "null".
        /// </summary>
        static readonly JSchemaType[] Single = { JSchemaType.String, JSchemaType.Number, JSchemaType.Integer, JSchemaType.Boolean, JSchemaType.Object, JSchemaType.Array, JSchemaType.Null };

        public override bool CanConvert(Type objectType) => objectType == typeof(JSchemaType) || objectType == typeof(JSchemaType?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var type = (JSchemaType)value;
            // For example, Integer | Null (68) writes ["integer","null"] and String (1) writes
            // "string". None writes [].
            var names = Single.Where(t => type.HasFlag(t)).Select(t => t.ToString().ToLowerInvariant()).ToList();
            if (names.Count == 1)
                writer.WriteValue(names[0]);
            else
                new JArray(names).WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type == JTokenType.Null)
                return null;
            // An array gives its string elements; any other token is read as a single string.
            var names = token.Type == JTokenType.Array ? token.Values<string>() : new[] { token.Value<string>() };
            var result = JSchemaType.None;
            foreach (var name in names)
            {
                // Names match case-insensitively, and unknown names are skipped; for example,
                // ["string","foo"] reads as String.
                if (System.Enum.TryParse(name, true, out JSchemaType t))
                    result |= t;
            }
            // Returns None rather than null when nothing matched.
            return result;
        }
    }

    /// <summary>
    /// Writes one item schema as an object and more as an array; reads either form.
    /// </summary>
    internal class JSchemaItemsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(IList<JSchema>).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var items = (IList<JSchema>)value;
            // One item is written as an object. Zero items or several are written as an array,
            // though JSchema skips an empty list before this is reached.
            if (items.Count == 1)
                serializer.Serialize(writer, items[0]);
            else
                serializer.Serialize(writer, items.ToArray());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Items are appended to the list the serializer passes in, which is the schema's own
            // Items, so they add to whatever that list already holds.
            var list = existingValue as IList<JSchema> ?? new List<JSchema>();
            var token = JToken.Load(reader);
            foreach (var item in token.Type == JTokenType.Array ? (IEnumerable<JToken>)token.Children() : new[] { token })
            {
                var schema = new JSchema();
                // Each item is filled in through the same serializer, so nested schemas get the
                // same converters and ExtensionData handling.
                serializer.Populate(item.CreateReader(), schema);
                list.Add(schema);
            }
            return list;
        }
    }
}
