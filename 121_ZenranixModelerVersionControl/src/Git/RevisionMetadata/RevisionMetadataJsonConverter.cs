using System;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Newtonsoft.Json;

namespace Zenranix.Modeler.VersionControl.Git.RevisionMetadata
{
    /// <summary>
    /// Reads the revision metadata stored with a commit into the RevisionMetadata class that
    /// implements IRevisionMetadata; writing goes the default way.
    /// </summary>
    internal class RevisionMetadataJsonConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IRevisionMetadata);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<RevisionMetadata>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
