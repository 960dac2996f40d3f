/*
 * Wraps the raw text of one contract document. The text is set once by the constructor and exposed
 * read-only.
 */
using JetBrains.Annotations;
using Zenranix.Common;

using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class Document : TextJsonSerializationBase
    {
        private string contents;

        public Document(string contents)
        {
            this.contents = contents;
        }

        public string Contents => contents;
    }
}
