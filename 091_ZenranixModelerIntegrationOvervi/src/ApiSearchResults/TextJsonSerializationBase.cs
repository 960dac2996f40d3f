/*
 * Base for the serialized result types. It gives each one a dictionary that keeps JSON members
 * that have no matching property, so they are preserved rather than lost.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.Common;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public abstract class TextJsonSerializationBase
    {
        private IDictionary<string, JsonElement> additionalProperties;

        /// <summary>
        /// On deserialization System.Text.Json fills this dictionary with unmatched members and
        /// writes them back on serialization. The getter recreates an empty dictionary if the
        /// setter stored null.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JsonElement> AdditionalProperties
        {
            get => additionalProperties ??= new Dictionary<string, JsonElement>();
            set => additionalProperties = value;
        }
    }
}
