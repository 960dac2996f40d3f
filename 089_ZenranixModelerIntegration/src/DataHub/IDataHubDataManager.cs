using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataHub
{
	/// <summary>
	/// Reads services, entities and endpoints from the data catalog, mostly as Result values so
	/// failures are returned rather than thrown.
	/// </summary>
	public interface IDataHubDataManager
	{
		/// <summary>
		/// Base catalog address used when building links to it.
		/// </summary>
		System.Uri DataHubCatalogUrl { get; }

		/// <summary>
		/// When productionEndpointsOnly is true, non-production endpoints are left out of the
		/// results; durations, when given, collects response timing.
		/// </summary>
		Task<Result<IEnumerable<DataHubServiceData>>> SearchAsync(string query, bool productionEndpointsOnly, CatalogResponseDurations durations = null);
		/// <summary>
		/// Synchronous counterpart of GetAllEntitiesAsync, working from a document already in the
		/// project.
		/// </summary>
		Result<IEnumerable<DataHubEntityData>> GetAllEntities(RemoteEntitySourceDocument sourceDocument);
		/// <summary>
		/// Returns the plain data directly instead of a Result.
		/// </summary>
		DataHubServiceData GetServiceData(RemoteEntitySourceDocument sourceDocument);
		/// <summary>
		/// serviceDetailsUrl may be null, so the lookup must handle a service that has no details
		/// address.
		/// </summary>
		Task<Result<IEnumerable<DataHubEntityData>>> GetAllEntitiesAsync([CanBeNull] string serviceDetailsUrl);

		Task<Result<DataHubServiceDetailsData>> GetServiceDetailsAsync(string serviceDetailsUrl);

		/// <summary>
		/// This returns all endpoints of the Data Hub for the service. 
		/// This does not include v1 and v2 of the Service's endpoints, this is filtered out.
		/// </summary>
		/// <param name="applicationId">The application Id of the service you want to get all versions for, including a different major version. You can retrieve this same Id you search with using search
		/// or via the service detail page</param>
		/// <param name="serviceName">The service name</param>
		Task<Result<List<ServiceEndpoint>>> GetAllEndpointsAsync(string applicationId, string serviceName);
		/// <summary>
		/// Same endpoints as GetAllEndpointsAsync, but returned in an ordered sequence.
		/// </summary>
		Task<Result<IOrderedEnumerable<ServiceEndpoint>>> GetAllEndpointsOrderedAsync(string applicationId, string serviceName);

		/// <summary>
		/// This returns the most recent one of the Data Hub for the service. Different minor versions are not included
		/// This does not include v1 and v2 of the Service's endpoints, this is filtered out.
		/// </summary>
		/// <param name="applicationId">The application Id of the service you want to get all versions for, including a different major version. You can retrieve this same Id you search with using search
		/// or via the service detail page</param>
		/// <param name="serviceName">The service name</param>
		/// <param name="endpointIdToMatch">The endpoint Id of the service you want to match, you can retrieve this either from search, or via the service detail page (in the Url)</param>
		/// <returns>The most recent version </returns>
		Task<Result<ServiceEndpoint>> GetMostRecentServiceEndpointAsync(string applicationId, string serviceName, string endpointIdToMatch);
	}
}
