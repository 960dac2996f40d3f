/*
 * Lists the Kafka services a project consumes as deployment dependencies. Build turns every
 * ConsumedKafkaService document into a Kafka-type ConsumedDependency whose Constant is the full
 * name of the service's broker URL constant. Its Uses gets one entity item for each remote entity
 * that draws on that service.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Dependencies;

using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DataBroker.Services.Kafka;
using Zenranix.Modeler.Integration.Dependencies;

namespace Zenranix.Modeler.DataBroker.Deployment {

	[Service]
	public class ConsumedKafkaServiceDependencyBuilder : IConsumedDependencyBuilder {

		public IEnumerable<ConsumedDependency> Build(IProject project) {
			// Select is lazy, so dependencies are built only when the caller enumerates the
			// result.
			return project.GetDocuments<ConsumedKafkaService>(false, false).Select(CreateConsumedDependency);
		}

		private static ConsumedDependency CreateConsumedDependency(ConsumedKafkaService consumedKafkaService) {
			var dependency = new ConsumedDependency {
				Name = consumedKafkaService.Name,
				ServiceType = ServiceType.Kafka,
				Version = consumedKafkaService.Version,
				Constant = consumedKafkaService.BrokerUrlId.FullName,
			};

			dependency.Uses.AddRange(CreateUsageInformationFromConsumedEntities(consumedKafkaService));

			return dependency;
		}

		private static IEnumerable<PublishedItem> CreateUsageInformationFromConsumedEntities(ConsumedKafkaService consumedKafkaService) {
			// Scans the entities of all user-category modules in the service's own project. An
			// entity counts only if it is remote, its Source is a RemoteEntitySource, and that
			// source's DocumentId equals this service's Identifier.
			return consumedKafkaService.GetProject().GetModules(ModuleCategory.User)
				.SelectMany(module => module.DomainModel.Entities)
				.Where(entity => {
					if(entity.IsRemote == false) return false;
					if ((entity.Source is RemoteEntitySource remoteEntitySource) == false) return false;
					return remoteEntitySource.DocumentId.Equals(consumedKafkaService.Identifier);
				})
				.Select(CreatePublishedItem);
		}

		private static PublishedItem CreatePublishedItem(IEntity domainEntity) {
			return new PublishedItem {
				Type = PublishedItemType.Entity,
				Name = ((RemoteEntitySource)domainEntity.Source).GetRemoteName()
			};
		}
	}
}
