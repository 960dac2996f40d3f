/*
 * Delegate whose signature matches IApiConsumer.SetMostRecentVersion, taking the loaded result.
 */
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources
{
    public delegate void MostRecentVersionLoaded(Result<LoadApiResult> loadApiResult);
}
