/*
 * Adds an entity from an OData service in the data hub catalog to a domain model, and creates the
 * consumed service document first if the project does not have one. Handle parses the service's
 * metadata contract and checks that the chosen remote entity is supported. It then either reuses
 * an equivalent consumed service or builds a new one, together with a location constant, and then
 * creates the external entity and its remote associations. HandleFromProject skips the catalog and
 * takes the entity straight from a consumed service the project already has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.OData.Metadata;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Theming;
using IEntity = Zenranix.Modeler.DomainModels.IEntity;
using SchemaEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;

namespace Zenranix.Modeler.Integration.DataHub
{
	[Service]
	public class ODataDataHubEntitySourceServiceHandler : IDataHubEntitySourceServiceHandler
	{
		private readonly IStorageUI storageUI;
		private readonly IODataMetadataReader metadataReader;
		private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
		private readonly IExternalEntityCreatorFactory externalEntityCreatorFactory;
		private readonly IImageParser imageParser;

		/// <summary>
		/// A new list is built on each access, so changes made by callers are not kept.
		/// </summary>
		public IList<string> SupportedContractTypes => new List<string>
		{
			"OData_3_0",
			"OData_4_0_Xml"
		};

		public ODataDataHubEntitySourceServiceHandler(IStorageUI storageUI, IODataMetadataReader metadataReader, IRemoteAssociationsCreator remoteAssociationsCreator, IExternalEntityCreatorFactory externalEntityCreatorFactory, IImageParser imageParser)
		{
			this.storageUI = storageUI;
			this.metadataReader = metadataReader;
			this.remoteAssociationsCreator = remoteAssociationsCreator;
			this.externalEntityCreatorFactory = externalEntityCreatorFactory;
			this.imageParser = imageParser;
		}

		public bool CanHandle(string serviceContractType)
		{
			return SupportedContractTypes.Contains(serviceContractType);
		}

		public bool CanHandle(Type serviceIdentifierType)
		{
			return serviceIdentifierType == typeof(ConsumedODataServiceIdentifier);
		}

		/// <summary>
		/// The entity check runs before anything is created, so an unsupported or unknown entity
		/// leaves the project unchanged. An equivalent service is one with the same name, version
		/// and application id. If that service already has an entity whose remote id matches,
		/// ignoring case, the call fails rather than adding a duplicate. Only the consumed service
		/// is saved at the end; a newly created location constant is saved inside
		/// CreateConsumedODataService.
		/// </summary>
		public Result Handle(IDomainModel domainModel, Location dropLocation, DataHubServiceDetailsData serviceDetails, EntitySourceInfo entitySourceInfo, IProgressInfo info)
		{
			ODataMetadata oDataMetadata = Parse(serviceDetails);
			Result result = IsSupported(oDataMetadata.Schema, entitySourceInfo.RemoteId);
			if (result.Failed)
			{
				return result;
			}
			IModule module = domainModel.Container;
			ConsumedODataService consumedODataService = module.GetProject().GetDocuments<ConsumedODataService>(false, false).FirstOrDefault((ConsumedODataService s) => s.IsEquivalent(serviceDetails.Name, serviceDetails.Version, entitySourceInfo.ApplicationId));
			if (consumedODataService != null && consumedODataService.GetEntities().Any((IEntity ent) => ent.Source is ODataRemoteEntitySource oDataRemoteEntitySource && string.Equals(oDataRemoteEntitySource.RemoteId.GetRemoteIdAsString(), entitySourceInfo.RemoteId, StringComparison.OrdinalIgnoreCase)))
			{
				return Result.Failure($"This entity is already in your project, in service '{consumedODataService}'");
			}
			consumedODataService = (consumedODataService ?? CreateConsumedODataService(serviceDetails, module, oDataMetadata, entitySourceInfo, info));
			IProject project = domainModel.GetProject();
			Result result2 = CreateEntity(domainModel, dropLocation, consumedODataService, entitySourceInfo, info);
			if (result2.Failed)
			{
				return result2;
			}
			storageUI.SaveUnit(project, consumedODataService, info);
			return Result.Success();
		}

		/// <summary>
		/// Reads the metadata references first, using the main contract and its includes, and
		/// passes them with the metadata hash to the full read. A null include list is treated as
		/// empty.
		/// </summary>
		private ODataMetadata Parse(DataHubServiceDetailsData serviceDetails)
		{
			string metadataContract = serviceDetails.MetadataContract;
			List<string> source = serviceDetails.MetadataContractIncludes?.ToList() ?? new List<string>();
			List<MetadataReference> metadataReferences = metadataReader.ReadReferences(metadataContract, source).ToList();
			return metadataReader.Read(metadataContract, metadataReferences, serviceDetails.MetadataHash);
		}

		/// <summary>
		/// The cast expects the entity source to point at a consumed OData service, the identifier
		/// type accepted by the second CanHandle. Unlike Handle, this does not save the service
		/// afterwards.
		/// </summary>
		public Result HandleFromProject(IDomainModel domainModel, Location dropLocation, EntitySourceInfo entitySourceInfo, IProgressInfo info)
		{
			IProject project = domainModel.GetProject();
			ConsumedODataService consumedODataService = IdentifierUtil.Resolve((ConsumedODataServiceIdentifier)entitySourceInfo.SourceDocumentIdentifier, project);
			return CreateEntity(domainModel, dropLocation, consumedODataService, entitySourceInfo, info);
		}

		/// <summary>
		/// Creates a string constant named after the service plus "_Location", which holds the
		/// service location. The service's custom location is then set to an expression that refers
		/// to that constant. For example, a service named "Orders" gets a constant
		/// "Orders_Location" and the expression "@" followed by that constant's identifier. The
		/// constant is added and saved before the service is built. MetadataUrl is copied from
		/// MetadataUrlFromLocation after the endpoint contract update and before the service is
		/// added to the module.
		/// </summary>
		private ConsumedODataService CreateConsumedODataService(DataHubServiceDetailsData serviceDetails, IModule module, ODataMetadata metadata, EntitySourceInfo entitySourceInfo, IProgressInfo info)
		{
			string name = GetValidUniqueName<NamedDocumentTypeWithInterface<Constant, IConstant>>(serviceDetails.Name + "_Location", module);
			Constant constant = new Constant(module, name)
			{
				DefaultValue = serviceDetails.Location
			};
			ConstantIdentifier identifier = constant.Identifier;
			module.AddDocument(constant, false, false, true);
			storageUI.SaveUnit(module.GetProject(), constant, info);
			string name2 = GetValidUniqueName<ConsumedODataServiceDocumentType>(serviceDetails.Name, module);
			ConsumedODataService consumedODataService = new ConsumedODataService(module, name2)
			{
				ServiceName = serviceDetails.Name,
				Version = serviceDetails.Version,
				MinimumMxVersion = entitySourceInfo.Support.MinimumVersion,
				RecommendedMxVersion = entitySourceInfo.Support.RecommendedVersion,
				HttpConfiguration = 
				{
					CustomLocation = MicroflowExpression.FromString($"@{identifier}")
				},
				Description = entitySourceInfo.ServiceDescription,
				CatalogUrl = serviceDetails.CatalogUrl.ToString(),
				ApplicationId = entitySourceInfo.ApplicationId,
				Icon = imageParser.ToByteArray(entitySourceInfo.ApplicationIcon)
			};
			consumedODataService.UpdateContractWithEndpoint(entitySourceInfo.EndpointId, entitySourceInfo.EnvironmentType, metadata);
			consumedODataService.MetadataUrl = consumedODataService.MetadataUrlFromLocation;
			module.AddDocument(consumedODataService, false, true, true);
			return consumedODataService;
		}

		/// <summary>
		/// Looks up the first registered document type of the requested kind. It replaces invalid
		/// characters in the suggested name, then asks the module for a name that does not collide
		/// with existing documents of that type.
		/// </summary>
		private static string GetValidUniqueName<TDocumentType>(string suggestedName, IModule module) where TDocumentType : INamedDocumentType
		{
			TDocumentType val = (from dt in DocumentTypeRegistry.Instance.AllDocumentTypes.OfType<TDocumentType>()
			select dt).First();
			string suggestedName2 = NameUtil.ReplaceInvalidChars(suggestedName, false);
			return module.GetUniqueDocumentName(val, suggestedName2);
		}

		/// <summary>
		/// The entity is looked up again in the service's own schema, because a reused service may
		/// hold different metadata than the one just parsed in Handle. Platform support is checked
		/// before the creator is asked to build the entity. The entity is placed at the drop
		/// location only when the creator returns one.
		/// </summary>
		private Result CreateEntity(IDomainModel domainModel, Location dropLocation, ConsumedODataService consumedService, EntitySourceInfo entitySourceInfo, IProgressInfo info)
		{
			info.ReportMessage("Creating entity…");
			SchemaEntity entityByIdOrName = consumedService.Schema.GetEntityByIdOrName(entitySourceInfo.RemoteId);
			if (entityByIdOrName == null)
			{
				return Result.Failure(ProblemDescriptions.CE6036__ENTITY_NOT_PART_OF_METADATA(entitySourceInfo.RemoteId).Message);
			}
			Result result = entityByIdOrName.PlatformSupport.AsResult();
			if (result.Failed)
			{
				return result;
			}
			IExternalEntityCreator externalEntityCreator = externalEntityCreatorFactory.Create(consumedService);
			IEntity entity = externalEntityCreator.CreateEntity(entityByIdOrName, domainModel);

			if (entity != null)
			{
				entity.Location = dropLocation;
				domainModel.AddEntity(entity);
			}

			remoteAssociationsCreator.AddAllRemoteAssociations(entity, externalEntityCreator);
			return Result.Success();
		}

		/// <summary>
		/// When the entity is unsupported, only the description of its first reason is reported.
		/// </summary>
		public Result IsSupported(ISchema schema, string remoteEntityId)
		{
			SchemaEntity entityByIdOrName = schema.GetEntityByIdOrName(remoteEntityId);
			if (entityByIdOrName == null)
			{
				return Result.Failure(ProblemDescriptions.CE6036__ENTITY_NOT_PART_OF_METADATA(remoteEntityId).Message);
			}
			if (!entityByIdOrName.PlatformSupport.IsSupported)
			{
				return Result.Failure(entityByIdOrName.PlatformSupport.Reasons.First().Description);
			}
			return Result.Success();
		}
	}
}
