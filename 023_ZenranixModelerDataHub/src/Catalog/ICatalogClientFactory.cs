/*
 * Abstracts the asynchronous creation of an ICatalogClient for callers that need one.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.DataHubConnector;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface ICatalogClientFactory
	{
		Task<ICatalogClient> CreateAsync();
	}
}
