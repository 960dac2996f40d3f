/*
 * Builds a consumed Kafka service document from catalog service details, entity source info and an
 * already parsed feed, then adds it to the module and saves it. The document name is made unique
 * within the module, while ServiceName keeps the catalog name. Metadata references come from the
 * contract includes when there are any. The broker URL comes from the given constant, or, when
 * none is given, from a new constant whose default value is the feed's base.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataBroker.Services;
using Zenranix.Modeler.DataBroker.Utils;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
    public class ConsumedKafkaServiceFactory : IConsumedKafkaServiceFactory
	{
		public ConsumedKafkaService CreateConsumedKafkaService(
			IModule module,
			DataHubServiceDetailsData serviceDetails,
			EntitySourceInfo entitySourceInfo,
			ServiceFeed serviceFeed,
			Constant brokerUrlConstant = null)
		{
			// The unique name may differ from serviceDetails.Name, which ServiceName keeps
			// unchanged.
			var serviceName = MetamodelUtils.GetValidUniqueName<ConsumedKafkaServiceDocumentType>(serviceDetails.Name, module);
			// Setting ParsedServiceFeed fills the document's cache, so it does not parse the
			// ServiceFeed text again.
			var entityService = new ConsumedKafkaService(module, serviceName)
			{
				ServiceName = serviceDetails.Name,
				Version = serviceDetails.Version,
				MinimumMxVersion = entitySourceInfo.Support.MinimumVersion,
				RecommendedMxVersion = entitySourceInfo.Support.RecommendedVersion,
				ServiceFeed = serviceDetails.ServiceFeed,
				Metadata = serviceDetails.MetadataContract,
				ParsedServiceFeed = serviceFeed,
				Description = entitySourceInfo.ServiceDescription,
				CatalogUrl = serviceDetails.CatalogUrl.ToString(),
				ApplicationId = entitySourceInfo.ApplicationId,
				EndpointId = entitySourceInfo.EndpointId,
			};
			if (serviceDetails.MetadataContractIncludes != null)
			{
				entityService.MetadataReferences.AddRange(CreateMetadataReferences(entityService, serviceDetails));
			}

			if (brokerUrlConstant != null)
			{
				entityService.BrokerUrlId = brokerUrlConstant.Identifier;
			}
			else
			{
				// This branch reads serviceFeed.Base, so a feed is required when no constant is
				// passed.
				KafkaServiceUrlConstantHelper
					.CreateAndAssignConstant(entityService, entityService.Name)
					.DefaultValue = serviceFeed.Base;
			}
			
			module.AddDocument(entityService, save: true, raiseStructureChanged: true);
			return entityService;
		}

		private IEnumerable<MetadataReference> CreateMetadataReferences(
			IDocumentObject container,
			DataHubServiceDetailsData serviceDetails)
		{
			// Each contract include becomes a metadata reference contained by the new document.
			return serviceDetails.MetadataContractIncludes.Select(ci => new MetadataReference(container) { Metadata = ci });
		}
	}
}
