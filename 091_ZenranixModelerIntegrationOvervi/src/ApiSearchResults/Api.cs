/*
 * Holds one API found by a search. Name and type are fixed by the constructor, the other fields
 * are init-only, and any unmatched JSON members go into the base class's extension dictionary.
 */
using JetBrains.Annotations;
using System;
using System.Text.Json.Serialization;
using Zenranix.Common;

using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class Api : TextJsonSerializationBase
    {
        private string name;
        private string type;
        private string id;

        public Api(string name, string type)
        {
            this.name = name;
            this.type = type;
        }

        public string Id
        {
            // If no id was set through init, the first read creates a new GUID string and keeps
            // it. Later reads of the same instance return that value, but two instances built from
            // equal data get different ids.
            get => id ?? (id = Guid.NewGuid().ToString());
            init => id = value;
        }

        public string Name => name;

        public string Type => type;

        public string Description { get; init; }

        public string Icon { get; init; }

        public string Environment { get; init; }

        public bool Validated { get; init; }

        public string Version { get; init; }
        
        public string LoadMoreId { get; init; }
    }
}
