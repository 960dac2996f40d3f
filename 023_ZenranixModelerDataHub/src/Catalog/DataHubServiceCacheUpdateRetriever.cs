/*
 * Builds one cache update for a set of catalog endpoints. It collects the distinct services behind
 * the requested endpoints, asks the data manager for each service's endpoints, and fills in a
 * metadata hash for each retrieved endpoint, reusing a known hash when the known endpoint's
 * LastUpdated still matches. From that data it records which retrieved endpoints differ from the
 * known ones and which requested or known endpoints the catalog no longer returned. Failures are
 * collected per service in the update data rather than thrown. Every step works on that one shared
 * update object, so the order of steps in GetUpdateFromCatalog matters.
 */
using Zenranix.Modeler.Utility;
using System;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.DataHub.Catalog {
	[Service]
	public class DataHubServiceCacheUpdateRetriever : IDataHubServiceCacheUpdateRetriever {
		private readonly IDataHubDataManager dataHubDataManager;

		public DataHubServiceCacheUpdateRetriever(IDataHubDataManager dataHubDataManager) {
			this.dataHubDataManager = dataHubDataManager;
		}

		public async Task<DataHubServiceCacheUpdateData> GetUpdateFromCatalog(IReadOnlyList<EndpointDescriptor> endpointsToUpdateFor, IReadOnlyList<ServiceEndpoint> knownServiceEndpoints, CancellationToken cancellationToken) {
			// Starts with empty endpoint, id and descriptor lists and an empty per-service error
			// map, which the steps below fill in place.
			var updateData = new DataHubServiceCacheUpdateData(new List<ServiceEndpoint>(), new List<string>(), new List<EndpointDescriptor>(), new Dictionary<ServiceDescriptor, List<Exception>>());
			var servicesToUpdateFor = GetServicesToUpdateFor(endpointsToUpdateFor);
			
			// Must run first, because change detection and the unavailable check both read the
			// retrieved endpoints, hashes and per-service errors recorded here.
			await GetServiceDataFromCatalog(updateData, knownServiceEndpoints, servicesToUpdateFor, cancellationToken);
			
			RegisterChangedEndpoints(updateData, knownServiceEndpoints, cancellationToken);
			
			// Runs last, because an endpoint can only be judged missing once all retrieval results
			// and errors for its service are known.
			RegisterUnavailableEndpoints(updateData, endpointsToUpdateFor, knownServiceEndpoints);
			
			return updateData;
		}

		private void RegisterUnavailableEndpoints(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IReadOnlyList<EndpointDescriptor> endpointsToUpdateFor, IReadOnlyList<ServiceEndpoint> knownServiceEndpoints) {
			IEnumerable<EndpointDescriptor> KnownEndpointDescriptors() {
				return knownServiceEndpoints.Select(serviceEndpoint => serviceEndpoint.EndpointDescriptor);
			}
			
			IEnumerable<EndpointDescriptor> UnavailableEndpoints() {
				return EndpointsUnavailableInCatalog(dataHubServiceCacheUpdateData, endpointsToUpdateFor, KnownEndpointDescriptors());
			}

			// AddRange enumerates the lazy query once, at this point, after earlier steps have
			// filled the update data.
			dataHubServiceCacheUpdateData.UnavailableEndpoints.AddRange(UnavailableEndpoints());
		}

		private async Task GetServiceDataFromCatalog(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IReadOnlyList<ServiceEndpoint> knownServiceEndpoints, IEnumerable<ServiceDescriptor> servicesToUpdateFor, CancellationToken cancellationToken) {
			await GetEndpointsFromCatalog(dataHubServiceCacheUpdateData, servicesToUpdateFor, cancellationToken);
			// Runs after the fetch loop has finished, so every retrieved endpoint is handled.
			await UpdateWithMetadataHash(dataHubServiceCacheUpdateData, knownServiceEndpoints, dataHubServiceCacheUpdateData.RetrievedServiceEndpoints, cancellationToken);
		}

		private IEnumerable<EndpointDescriptor> EndpointsUnavailableInCatalog(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IEnumerable<EndpointDescriptor> endpointsToUpdateFor, IEnumerable<EndpointDescriptor> knownEndpoints) {
			// Takes the union of requested and known descriptors, drops those whose id the catalog
			// returned, and drops any whose service recorded an error, so a failed fetch never
			// marks endpoints as gone. Example: requested E1 and E2 of service S, catalog returns
			// only E1, so E2 is unavailable; if S had an error, neither is.
			return endpointsToUpdateFor.Concat(knownEndpoints).Distinct(EndpointDescriptor.EqualityComparer).Where(endpoint => !dataHubServiceCacheUpdateData.RetrievedServiceEndpoints.Any(retrievedEndpoint => EndpointDescriptor.EndpointIdsMatch(retrievedEndpoint.EndpointId, endpoint.endpointId)))
				.Where(endpoint => !dataHubServiceCacheUpdateData.ServiceUpdateErrors.ContainsKey(endpoint.ServiceDescriptor));
		}

		private void RegisterChangedEndpoints(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IReadOnlyList<ServiceEndpoint> knownServiceEndpoints, CancellationToken cancellationToken) {
			foreach (var serviceEndpoint in dataHubServiceCacheUpdateData.SuccessfullyRetrievedEndpoints) {
				StopRefreshIfTokenIsCancelled(cancellationToken);
				// Adds the endpoint's id when it has no known counterpart or differs from it.
				RegisterServiceEndpointIfChanged(dataHubServiceCacheUpdateData, knownServiceEndpoints, serviceEndpoint);
			}
		}

		private async Task GetEndpointsFromCatalog(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IEnumerable<ServiceDescriptor> servicesToUpdateFor, CancellationToken cancellationToken) {
			foreach (var service in servicesToUpdateFor) {
				// Checked before each catalog call so a cancelled refresh issues no further
				// requests; this check sits outside the try, so its TaskCanceledException leaves
				// GetUpdateFromCatalog.
				StopRefreshIfTokenIsCancelled(cancellationToken);
				try {
					var endpointResult = await dataHubDataManager.GetAllEndpointsAsync(service.ApplicationId, service.ServiceName);
					StopRefreshIfTokenIsCancelled(cancellationToken);
					// A failed result is recorded for this service and skipped, so the remaining
					// services are still fetched.
					if (endpointResult.Failed) {
						RegisterErrorForService(dataHubServiceCacheUpdateData, service, endpointResult.ErrorMessage, endpointResult.Exception);
						continue;
					}

					foreach (var endpoint in endpointResult.Value) {
						dataHubServiceCacheUpdateData.RetrievedServiceEndpoints.Add(endpoint);
					}
				}
				catch (Exception exception) {
					// Any thrown exception is likewise recorded against the service instead of
					// aborting the whole update.
					RegisterErrorForService(dataHubServiceCacheUpdateData, service, exception.Message, exception);
				}
			}
		}
		
		/// <summary>
		/// Matches by endpoint id only, ignoring case; returns null when no known endpoint has that
		/// id, and the first one when several share it.
		/// </summary>
		private static ServiceEndpoint FirstOrDefaultMatchingServiceEndpoint(IEnumerable<ServiceEndpoint> knownServiceEndpoints, EndpointDescriptor endpointToFind) {
			return knownServiceEndpoints.FirstOrDefault(endpoint => endpointToFind.MatchesEndpoint(endpoint.EndpointId));
		}

		private void RegisterServiceEndpointIfChanged(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IEnumerable<ServiceEndpoint> knownServiceEndpoints, ServiceEndpoint serviceEndpoint) {
			var endpointToFind = serviceEndpoint.EndpointDescriptor;
			var matchingServiceEndpoint = FirstOrDefaultMatchingServiceEndpoint(knownServiceEndpoints, endpointToFind);
			
			// An endpoint counts as changed when it is new or its descriptor differs from the
			// known one in service, version, id or metadata hash.
			if (matchingServiceEndpoint == null || !endpointToFind.IsEqualTo(matchingServiceEndpoint.EndpointDescriptor)) {
				dataHubServiceCacheUpdateData.ChangedEndpointIds.Add(serviceEndpoint.EndpointId);
			}
		}

		private async Task UpdateWithMetadataHash(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, IReadOnlyList<ServiceEndpoint> knownServiceEndpoints, IEnumerable<ServiceEndpoint> updatedServiceEndpoints, CancellationToken cancellationToken) {
			foreach (var serviceEndpoint in updatedServiceEndpoints) {
				var endpointToFind = serviceEndpoint.EndpointDescriptor;
				var matchingKnownEndpoint = FirstOrDefaultMatchingServiceEndpoint(knownServiceEndpoints, endpointToFind);
				// Example: a known endpoint X with LastUpdated t1 and hash h, retrieved again with
				// t1, gets h copied with no catalog call; retrieved with t2, or with no known
				// match, it triggers a details request.
				if (matchingKnownEndpoint == null || serviceEndpoint.LastUpdated != matchingKnownEndpoint.LastUpdated) {
					await UpdateWithMetadataHashFromCatalog(dataHubServiceCacheUpdateData, serviceEndpoint, cancellationToken);
				} else {
					serviceEndpoint.MetadataHash = matchingKnownEndpoint.MetadataHash;
				}
			}
		}

		private async Task UpdateWithMetadataHashFromCatalog(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, ServiceEndpoint serviceEndpoint, CancellationToken cancellationToken) {
			try {
				var serviceDetailsResult = await dataHubDataManager.GetServiceDetailsAsync(serviceEndpoint.CatalogUrl);
				StopRefreshIfTokenIsCancelled(cancellationToken);
				if (serviceDetailsResult.Failed) {
					RegisterErrorForService(dataHubServiceCacheUpdateData, serviceEndpoint.ServiceDescriptor, serviceDetailsResult.ErrorMessage, serviceDetailsResult.Exception);
					return;
				}

				// Only a successful result sets the hash; on failure the endpoint keeps the hash
				// it had and the error is filed under its service.
				serviceEndpoint.MetadataHash = serviceDetailsResult.Value.MetadataHash;
			}
			catch (Exception exception) {
				RegisterErrorForService(dataHubServiceCacheUpdateData, serviceEndpoint.ServiceDescriptor, exception.Message, exception);
			}
		}

		private void RegisterErrorForService(DataHubServiceCacheUpdateData dataHubServiceCacheUpdateData, ServiceDescriptor service, string message, Exception? exception) {
			// When both message and exception are null, nothing is recorded and no list is created
			// for the service.
			if (exception == null && message == null) {
				return;
			}
			// The list for a service is created the first time that service records an error, and
			// later errors append to it.
			if (!dataHubServiceCacheUpdateData.ServiceUpdateErrors.TryGetValue(service, out var serviceSpecificList)) {
				serviceSpecificList = new List<Exception>();
				dataHubServiceCacheUpdateData.ServiceUpdateErrors.Add(service, serviceSpecificList);
			}
			
			if (exception == null) {
				serviceSpecificList.Add(new Exception(message));
				return;
			}
			
			// An exception whose message equals the given one is stored as is. Otherwise it is
			// wrapped: message "timeout" with an exception reading "socket closed" stores new
			// Exception("timeout", inner).
			if (message == exception?.Message) {
				serviceSpecificList.Add(exception);
				return;
			}
			serviceSpecificList.Add(new Exception(message, exception));
		}

		private void StopRefreshIfTokenIsCancelled(CancellationToken cancellationToken) {
			if (cancellationToken.IsCancellationRequested) {
				// Throws TaskCanceledException specifically, the same type that IntervalTaskRunner
				// rethrows and stops on.
				throw new TaskCanceledException();
			}
		}
		private static IEnumerable<ServiceDescriptor> GetServicesToUpdateFor(IEnumerable<EndpointDescriptor> endpoints) {
			// ToList materializes the distinct services so they are enumerated only once. Example:
			// endpoints A1 and A2 of service S plus B1 of service T give [S, T], so there are two
			// catalog calls.
			return endpoints.Select(c => c.ServiceDescriptor).Distinct(ServiceDescriptor.EqualityComparer).ToList();
		}
	}
}
