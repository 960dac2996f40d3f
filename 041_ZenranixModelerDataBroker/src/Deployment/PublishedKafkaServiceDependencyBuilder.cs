/*
 * Turns each published Kafka service in the project into a PublishedDependency. Each one carries
 * the service's name, version and path, the Kafka service type, basic security, and two contracts:
 * a service feed and metadata. Build returns a lazy Select, so the documents are read and the
 * dependencies created only when the caller enumerates the result. Each enumeration builds new
 * objects.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Dependencies;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.Dependencies;
using PublishedDependency = Zenranix.Modeler.DataHub.Dependencies.PublishedDependency;

namespace Zenranix.Modeler.DataBroker.Deployment
{
    [Service]
    public class PublishedKafkaServiceDependencyBuilder : IPublishedDependencyBuilder
    {
        public IEnumerable<PublishedDependency> Build(IProject project) {
            return project.GetDocuments<PublishedKafkaService>().Select(CreatePublishedDependency);
        }

        private static PublishedDependency CreatePublishedDependency(PublishedKafkaService publishedKafkaService) {
            // The nested Security and Types initializers add to collections the new
            // PublishedDependency already holds; they do not replace them. Those collections must
            // therefore be non-null after construction.
            var dependency = new PublishedDependency
            {
                Name = publishedKafkaService.ServiceName,
                Version = publishedKafkaService.Version,
                Path = publishedKafkaService.Path,
                ServiceType = ServiceType.Kafka,
                Summary = publishedKafkaService.Summary.NullWhenEmpty(),
                Description = publishedKafkaService.Description.NullWhenEmpty(),
                Security =
                {
                    Types = { BasicServiceSecurity() }
                },
            };
            // Contracts is also an existing collection, filled after the initializer has run.
            dependency.Contracts.AddRange(CreateDependencyContracts(publishedKafkaService));
            return dependency;
        }

        private static ServiceSecurityType BasicServiceSecurity() {
            return ServiceSecurityType.Create(SecurityType.Basic);
        }

        /// <summary>
        /// The contracts always come in this order, service feed first and then metadata. Both
        /// values are computed as soon as the array is built.
        /// </summary>
        private static IEnumerable<DependencyContract> CreateDependencyContracts(PublishedKafkaService publishedKafkaService) {
            return new[] {
                new DependencyContract {
                    Type = ContractType.ServiceFeed,
                    Value = publishedKafkaService.GetServiceFeedData(),
                },
                new DependencyContract {
                    Type = ContractType.Metadata,
                    Value = publishedKafkaService.GetMetadataData()
                }
            };
        }
    }
}
