/*
 * Adapts one JSON serializer to RestSharp's serializer interface, using it both to serialize and
 * to deserialize. It reports the JSON data format and accepts only the content types it was given.
 */
using Zenranix.Modeler.Utility.Network.Rest;
using RestSharp;
using RestSharp.Serializers;
using System;

namespace Zenranix.Modeler.Rest
{
    class RestJsonSerializer(string[] contentTypes, JsonSerializer jsonSerializer) : IRestSerializer
    {
        public string Serialize(Parameter parameter)
        {
            // A null parameter value gives null instead of the JSON text for null.
            if (parameter.Value == null)
            {
                return null;
            }

            return Serializer.Serialize(parameter.Value);
        }

        public ISerializer Serializer { get; } = jsonSerializer;

        public IDeserializer Deserializer { get; } = jsonSerializer;

        public string[] AcceptedContentTypes { get; } = contentTypes;

        /// <summary>
        /// The comparison ignores case, so "Application/JSON" matches "application/json", and a
        /// type missing from the list is refused.
        /// </summary>
        public SupportsContentType SupportsContentType { get; } = ct => Array.Exists(contentTypes, t => ct.Value.Equals(t, StringComparison.OrdinalIgnoreCase));

        public DataFormat DataFormat => DataFormat.Json;
    }
}
