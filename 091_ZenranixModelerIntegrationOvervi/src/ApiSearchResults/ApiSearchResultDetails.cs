/*
 * Carries the ApiSourceIdentifier that a search result belongs to. The identifier is fixed at
 * construction, and unmatched JSON members go to the inherited extension dictionary.
 */
using JetBrains.Annotations;
using Zenranix.Common;

using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class ApiSearchResultDetails : TextJsonSerializationBase
    {
        public ApiSearchResultDetails(ApiSourceIdentifier sourceIdentifier)
        {
            SourceIdentifier = sourceIdentifier;
        }

        public ApiSourceIdentifier SourceIdentifier { get; }
    }
}
