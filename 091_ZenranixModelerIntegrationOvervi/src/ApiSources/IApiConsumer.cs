/*
 * Something in a project that refers to an API. It names the source and the API identifier, and it
 * receives the loaded most recent version, wrapped in a Result, through SetMostRecentVersion.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources
{
    [PublicAPI]
    public interface IApiConsumer
    {
        ApiSourceIdentifier ApiSourceIdentifier { get; }

        string ApiIdentifier { get; }

        void SetMostRecentVersion(Result<LoadApiResult> loadApiResult);
    }
}
