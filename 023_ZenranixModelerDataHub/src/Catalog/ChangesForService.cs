/*
 * Immutable record of what a check for updates found for one service in a project: endpoints that
 * changed, endpoints now unavailable, and any failure. Null endpoint lists are replaced by empty
 * lists. Zero, one or many exceptions collapse into the single Exception property, which
 * ServiceUpdateFailed tests.
 */
namespace Zenranix.Modeler.DataHub.Catalog
{
    using System.Collections.Generic;
    using System;
    using Zenranix.Modeler.Core;

    public readonly struct ChangesForService
    {
        public IProject Project { get; }

        public ServiceDescriptor ServiceDescriptor { get; }

        public bool ServiceUpdateFailed => Exception != null;

        public Exception Exception { get; }

        public IEnumerable<ServiceEndpoint> ChangedServiceEndpoints { get; }

        public IEnumerable<EndpointDescriptor> UnavailableEndpoints { get; }

        public ChangesForService(IProject project, ServiceDescriptor serviceDescriptor, IEnumerable<ServiceEndpoint> changedServiceEndpoints,
            IEnumerable<EndpointDescriptor> unavailableContracts, IReadOnlyList<Exception> exceptions = null)
        {
            this.Project = project;
            this.ServiceDescriptor = serviceDescriptor;
            this.ChangedServiceEndpoints = changedServiceEndpoints ?? new List<ServiceEndpoint>();
            this.UnavailableEndpoints = unavailableContracts ?? new List<EndpointDescriptor>();
            Exception = null;

            // A null or empty list leaves Exception null. A single exception is stored as is, and
            // two or more are wrapped in one AggregateException, so callers inspect only one
            // property.
            if (exceptions != null && exceptions.Count == 1)
            {
                Exception = exceptions[0];
            }

            if (exceptions != null && exceptions.Count > 1)
            {
                Exception = new AggregateException("Multiple exceptions encountered while checking for updates.", exceptions);
            }
        }
    }
}
