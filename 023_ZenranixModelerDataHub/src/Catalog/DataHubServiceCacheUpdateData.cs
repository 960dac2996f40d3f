/*
 * Carries one catalog update from the retriever to the cache: the retrieved endpoints, the ids
 * flagged as changed, the endpoints no longer available and the errors per service. The
 * collections are stored as given, and the derived views filter them again on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.DataHub.Catalog
{
    public class DataHubServiceCacheUpdateData
    {
        public IList<EndpointDescriptor> UnavailableEndpoints { get; }

        /// <summary>
        /// An endpoint counts as changed when EndpointDescriptor.EndpointIdsMatch pairs its id with
        /// any entry of ChangedEndpointIds. Each enumeration therefore scans that list once per
        /// retrieved endpoint.
        /// </summary>
        public IEnumerable<ServiceEndpoint> ChangedServiceEndpoints => this.RetrievedServiceEndpoints.Where(this.IsChanged);

        private bool IsChanged(ServiceEndpoint serviceEndpoint)
        {
            return this.ChangedEndpointIds.Any(endpointId => EndpointDescriptor.EndpointIdsMatch(endpointId, serviceEndpoint.EndpointId));
        }

        public IList<ServiceEndpoint> RetrievedServiceEndpoints { get; }

        public IEnumerable<ServiceDescriptor> ServicesWithErrors => this.ServiceUpdateErrors.Keys;

        public IDictionary<ServiceDescriptor, List<Exception>> ServiceUpdateErrors { get; }

        /// <summary>
        /// Excludes every endpoint whose service has a key in ServiceUpdateErrors, even when that
        /// key's exception list is empty.
        /// </summary>
        public IEnumerable<ServiceEndpoint> SuccessfullyRetrievedEndpoints => this.RetrievedServiceEndpoints.Where(serviceEndpoint => !this.ServiceUpdateErrors.ContainsKey(serviceEndpoint.ServiceDescriptor));

        public IList<string> ChangedEndpointIds { get; }

        public DataHubServiceCacheUpdateData(IList<ServiceEndpoint> retrievedEndpoints, IList<string> changedEndpointIds, IList<EndpointDescriptor> unavailableEndpoints, IDictionary<ServiceDescriptor,List<Exception>> serviceUpdateErrors)
        {
            this.RetrievedServiceEndpoints = retrievedEndpoints;
            this.ChangedEndpointIds = changedEndpointIds;
            this.UnavailableEndpoints = unavailableEndpoints;
            this.ServiceUpdateErrors = serviceUpdateErrors;
        }
    }
}
