/*
 * Adapts Newtonsoft.Json to RestSharp's ISerializer and IDeserializer interfaces, so one object
 * both writes request bodies and reads response content. The constructor is private, so the only
 * instances are the two shared ones exposed by SnakeCase and CamelCase. Each is built lazily on
 * first access by CreateJsonSerializer with a different property-naming strategy, and both are set
 * to drop null values.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serializers;

namespace Zenranix.Modeler.Rest
{
    /// <summary>
    /// Produces JSON, from object, or from JSON into object.
    /// (input: RestResponse string, output: RestResponse)
    /// Uses Newtonsoft.Json for serializing because it's the best.
    /// </summary>
    public class JsonSerializer : ISerializer, IDeserializer 
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the factory once even when first accessed
        /// concurrently, so every caller shares one configured instance.
        /// </summary>
        private static readonly Lazy<JsonSerializer> snakeCaseSerializer = new Lazy<JsonSerializer>(() =>
            CreateJsonSerializer<SnakeCaseNamingStrategy>()
        );

        private static readonly Lazy<JsonSerializer> camelCaseSerializer = new Lazy<JsonSerializer>(() =>
            CreateJsonSerializer<CamelCaseNamingStrategy>()
        );

        private readonly Newtonsoft.Json.JsonSerializer serializer;

        private JsonSerializer(Newtonsoft.Json.JsonSerializer serializer)
        {
            this.serializer = serializer;
        }

        /// <summary>
        /// The setter discards any assigned value, so ContentType always reads application/json.
        /// </summary>
        public string ContentType {
            get { return "application/json"; }
            set { }
        }

        public string DateFormat { get; set; }

        public string Namespace { get; set; }

        public string RootElement { get; set; }

        public string Serialize(object obj)
        {
            using (var stringWriter = new StringWriter())
            using (var writer = new JsonTextWriter(stringWriter))
            {
                serializer.Serialize(writer, obj);

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Parses the whole of response.Content, and the naming strategy maps JSON keys back to
        /// property names; for example, created_at maps to CreatedAt on the snake case instance.
        /// </summary>
        public T Deserialize<T>(IRestResponse response)
        {
            using (var stringReader = new StringReader(response.Content))
            using (var reader = new JsonTextReader(stringReader))
            {
                return serializer.Deserialize<T>(reader);
            }
        }

        /// <summary>
        /// Serializer to match these cases:
        /// Modeler:           `created_at`
        /// Model SDK:         `createdAt`
        /// Model SDK backend: `CreatedTime`
        /// </summary>
        public static JsonSerializer SnakeCase
        {
            get { return snakeCaseSerializer.Value; }
        }

        /// <summary>
        /// Serializer to match these cases:
        /// Modeler:           `createdAt`
        /// Model SDK:         `createdAt`
        /// Model SDK backend: `createdTime`
        /// </summary>
        public static JsonSerializer CamelCase
        {
            get { return camelCaseSerializer.Value; }
        }

        private static JsonSerializer CreateJsonSerializer<TNamingStrategy>()
            where TNamingStrategy: NamingStrategy, new()
        {
            // NullValueHandling.Ignore omits null properties when writing and skips null JSON
            // values when reading, which leaves the target property unchanged.
            return new JsonSerializer(new Newtonsoft.Json.JsonSerializer()
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new TNamingStrategy()
                },
                NullValueHandling = NullValueHandling.Ignore
            });
        }

    }
}
