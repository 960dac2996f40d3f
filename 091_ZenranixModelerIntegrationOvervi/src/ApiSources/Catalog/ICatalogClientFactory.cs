/*
 * Abstraction that lets callers obtain a ready catalog client asynchronously.
 */
using Zenranix.Modeler.DataHubConnector;
using System.Threading.Tasks;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog
{
    public interface ICatalogClientFactory
    {
        Task<ICatalogClient> CreateAsync();
    }
}
