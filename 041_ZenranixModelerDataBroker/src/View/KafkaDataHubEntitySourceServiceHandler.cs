/*
 * Adds entities from Kafka services to a domain model, dropped either from the Data Hub catalog or
 * from a service already in the project. Handle reuses the module's consumed service for the same
 * endpoint after checking that its metadata, feed and version still match, or creates one through
 * the factory. It rejects an entity whose topic that service already feeds into the model, then
 * creates the entity and saves the service document. HandleFromProject resolves the service from
 * the identifier and only creates the entity, with no compatibility check or save. Both paths
 * share CreateEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using IDomainModel = Zenranix.Modeler.DomainModels.IDomainModel;
using IEntity = Zenranix.Modeler.DomainModels.IEntity;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Common.Util;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DataBroker.Services.Kafka;

namespace Zenranix.Modeler.DataBroker.View {
	/// <summary>
	/// EntitySourceInfo given to us has ServiceIdentifier for the documenttype explicit set
	/// </summary>
	[Service]
	public class KafkaDataHubEntitySourceServiceHandler : IDataHubEntitySourceServiceHandler {

		private readonly IConsumedKafkaServiceFactory consumedKafkaServiceFactory;
		private readonly IStorageUI storageUI;

		/// <summary>
		/// With the broker feature flag off the list is empty, so CanHandle(string) is false for
		/// every contract type.
		/// </summary>
		public IList<string> SupportedContractTypes => BrokerFeatureFlags.EnableBroker ?
			new List<string> { "Kafka_1_0" }
			: new List<string>();

		public KafkaDataHubEntitySourceServiceHandler(IStorageUI storageUI, IConsumedKafkaServiceFactory consumedKafkaServiceFactory) {
			this.storageUI = storageUI;
			this.consumedKafkaServiceFactory = consumedKafkaServiceFactory;
		}

		public bool CanHandle(string serviceContractType) {
			return SupportedContractTypes.Contains(serviceContractType);
		}

		public bool CanHandle(Type serviceIdentifierType) {
			return serviceIdentifierType == typeof(ConsumedKafkaServiceIdentifier);
		}

		public Result Handle(IDomainModel domainModel, Location dropLocation, DataHubServiceDetailsData serviceDetails, EntitySourceInfo entitySourceInfo, IProgressInfo info) {
			IModule module = domainModel.Container;
			// Endpoint ids are compared ignoring case, and services without an endpoint id are
			// skipped.
			var consumedKafkaService = module.GetDocuments<ConsumedKafkaService>(false).FirstOrDefault(s => s.EndpointId != null && s.EndpointId.EqualsIgnoreCase(entitySourceInfo.EndpointId));
			if (consumedKafkaService != null) {
				// The comparison is exact against the catalog's current details, so any change to
				// metadata, feed or version fails the drop until the service is updated.
				Result resultServiceCompatibility = ValidateServiceCompatibility(consumedKafkaService, serviceDetails.MetadataContract, serviceDetails.ServiceFeed, serviceDetails.Version);
				if (resultServiceCompatibility.Failed) return resultServiceCompatibility;
			}

			Result<ServiceFeed> parsedServiceFeed = ServiceFeedParser.TryParse(serviceDetails.Name, serviceDetails.ServiceFeed);
			if (parsedServiceFeed.Failed) return parsedServiceFeed.WithoutValue();

			// Fails when the dropped entity name has no topic in the parsed feed. The topic is
			// also the key for the duplicate check below.
			Result<string> topicResult = ConsumedKafkaService.GetTopicName(parsedServiceFeed.Value, entitySourceInfo.EntityName);
			if (topicResult.Failed) return topicResult.WithoutValue();

			// With no existing service the guard always succeeds.
			var entityAlreadyInDomainModelResult = GuardEntityAlreadyConsumedInDomainModel(domainModel, consumedKafkaService, topicResult.Value);
			if (entityAlreadyInDomainModelResult.Failed) return entityAlreadyInDomainModelResult;

			if (consumedKafkaService == null) {
				// A new service is created only after the compatibility, feed, topic and duplicate
				// checks have passed.
				consumedKafkaService = consumedKafkaServiceFactory.CreateConsumedKafkaService(module, serviceDetails, entitySourceInfo, parsedServiceFeed.Value, null);
			}
			Result result = CreateEntity(domainModel, dropLocation, consumedKafkaService, entitySourceInfo, info);
			if (result.Successful == false) return result;
			// Saving runs whenever CreateEntity succeeds. That includes the case where no matching
			// schema entity was found and nothing was added.
			storageUI.SaveUnit(domainModel.GetProject(), consumedKafkaService, info);

			return Result.Success();
		}

		private static Result ValidateServiceCompatibility(ConsumedKafkaService consumedService, string expectedMetadataContract, string expectedServiceFeed, string expectedVersion) {

			if (consumedService.Metadata != expectedMetadataContract
				|| consumedService.ServiceFeed != expectedServiceFeed
				|| consumedService.Version != expectedVersion) {

				return Result.Failure("Please update the service: '" + consumedService.Identifier.FullName + "', the metadata or version for the endpoint has changed.");
			}
			return Result.Success();
		}
		private static Result GuardEntityAlreadyConsumedInDomainModel(IDomainModel domainModel, ConsumedKafkaService consumedService, string topicName) {
			if (consumedService == null || domainModel.Entities.Any(e => IsConsumed(e, consumedService, topicName)) == false) return Result.Success();

			return Result.Failure($"This entity is already in your project, in service '{consumedService}'");
		}

		private static bool IsConsumed(IEntity domainEntity, ConsumedKafkaService consumedService, string topicName) {

			if ((domainEntity.Source is KafkaRemoteEntitySource domainEntitySource) == false) return false;
			// A duplicate must match both the source document and the topic, so one service may
			// feed several entities on different topics.
			return domainEntitySource.SourceDocumentId == consumedService.Identifier 
				&& domainEntitySource.TopicName == topicName;
		}

		public Result HandleFromProject(IDomainModel domainModel, Location dropLocation, EntitySourceInfo entitySourceInfo, IProgressInfo info) {
			IProject project = domainModel.GetProject();
			// The cast expects the identifier type that CanHandle(Type) accepts.
			ConsumedKafkaService consumedService = ((ConsumedKafkaServiceIdentifier)entitySourceInfo.SourceDocumentIdentifier).Resolve(project);
			return CreateEntity(domainModel, dropLocation, consumedService, entitySourceInfo, info);
		}

		private static Result CreateEntity(IDomainModel domainModel, Location dropLocation, ConsumedKafkaService consumedService, EntitySourceInfo entitySourceInfo, IProgressInfo info) {
			// Derives the topic from the service's own parsed feed, so this path also rejects
			// entity names the feed lacks.
			Result<string> topicName = ConsumedKafkaService.GetTopicName(consumedService.ParsedServiceFeed, entitySourceInfo.EntityName);
			if (topicName.Failed) return topicName.WithoutValue();

			info.ReportMessage("Creating entity…");

			// Uses an exact name match. When the schema has no such entity, the method returns
			// success without adding anything.
			var schemaEntity = consumedService.Schema.Entities.FirstOrDefault(se => se.Name == entitySourceInfo.EntityName);
			DomainModels.IEntity entity = schemaEntity == null ? null
				: Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IExternalEntityCreatorFactory>().Create(consumedService).CreateEntity(schemaEntity, domainModel);
			if (entity == null) return Result.Success();

			// The entity gets its ID attribute from KafkaSchemaConverter before it is positioned
			// at the drop point and added to the model.
			KafkaSchemaConverter.CreateZenranixIdAttribute(entity);

			entity.Location = dropLocation;
			domainModel.AddEntity(entity);
			return Result.Success();
		}
	}
}
