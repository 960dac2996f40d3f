/*
 * Describes one contract of an API: its type, its specification version and the documents that
 * make it up. Each document holds raw contents.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Common;

using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class Contract : TextJsonSerializationBase
    {
        private ICollection<Document> documents;

        [UsedImplicitly]
        public ICollection<Document> Documents
        {
            // The documents list is created on first read when absent, so readers can add to it
            // without a null check.
            get => documents ??= new Collection<Document>();
            init => documents = value;
        }

        public string Type { get; init; }
        public string SpecificationVersion { get; init; }
    }
}
