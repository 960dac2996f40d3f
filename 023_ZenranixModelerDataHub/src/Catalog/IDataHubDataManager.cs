using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface IDataHubDataManager
	{
		Uri DataHubCatalogUrl { get; }

		/// <summary>
		/// Durations is optional and, when given, receives response timing for the search.
		/// </summary>
		Task<Result<IEnumerable<DataHubServiceData>>> SearchAsync(string query, bool productionEndpointsOnly, CatalogResponseDurations durations = null);

		/// <summary>
		/// Get all entities of the service with the help of metadata hash of the remote entity source
		/// </summary>
		/// <param name="sourceDocument"></param>
		/// <returns>List of entities provided by the source</returns>
		Result<IEnumerable<DataHubEntityData>> GetAllEntities(RemoteEntitySourceDocument sourceDocument);
		DataHubServiceData GetServiceData(RemoteEntitySourceDocument sourceDocument);
		/// <summary>
		/// The url may be null; callers receive a Result rather than an exception for failures.
		/// </summary>
		Task<Result<IEnumerable<DataHubEntityData>>> GetAllEntitiesAsync([CanBeNull] string serviceDetailsUrl);
		Task<Result<DataHubServiceDetailsData>> GetServiceDetailsAsync(string serviceDetailsUrl);

		Task<Result<List<ServiceEndpoint>>> GetAllEndpointsAsync(string applicationId, string serviceName);
		/// <summary>
		/// Ordering follows ServiceEndpoint.CompareTo: version when parsable, else last update
		/// time.
		/// </summary>
		Task<Result<IOrderedEnumerable<ServiceEndpoint>>> GetAllEndpointsOrderedAsync(string applicationId, string serviceName);
		/// <summary>
		/// Picks the latest endpoint of the service, constrained by the given endpoint id.
		/// </summary>
		Task<Result<ServiceEndpoint>> GetMostRecentServiceEndpointAsync(string applicationId, string serviceName, string endpointIdToMatch);
	}
}
