/*
 * Builds cache update data from the catalog for the requested endpoints, given the endpoints
 * already known, and supports cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Integration.DataContract;

namespace Zenranix.Modeler.Integration.DataHub
{
	public interface IDataHubServiceCacheUpdateRetriever
	{
		Task<DataHubServiceCacheUpdateData> GetUpdateFromCatalog(IReadOnlyList<EndpointDescriptor> endpointsToUpdateFor,
			IReadOnlyList<ServiceEndpoint> knownServiceEndpoints, CancellationToken cancellationToken);
	}
}
