/*
 * Fetches update data from the catalog for the requested endpoints, given the service endpoints
 * already known, with cancellation support.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface IDataHubServiceCacheUpdateRetriever
	{
		Task<DataHubServiceCacheUpdateData> GetUpdateFromCatalog(
			IReadOnlyList<EndpointDescriptor> endpointsToUpdateFor,
			IReadOnlyList<ServiceEndpoint> knownServiceEndpoints,
			CancellationToken cancellationToken);
	}
}
