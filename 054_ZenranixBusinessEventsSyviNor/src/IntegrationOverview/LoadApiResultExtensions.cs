/*
 * Returns the contents of the first document of the first contract typed "AsyncAPI".
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview
{
    public static class LoadApiResultExtensions
    {
        public static string GetAsyncApiContract(this ILoadApiResult loadApiResult)
        {
            // Gives null when there is no such contract or it has no documents.
            return loadApiResult.Contracts
                .FirstOrDefault(c => c.Type == "AsyncAPI")?.Documents
                .FirstOrDefault()?.Contents;
        }
    }

}
