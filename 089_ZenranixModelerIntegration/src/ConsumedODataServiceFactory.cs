/*
 * Creates a consumed OData service document in a module from a catalog API and its parsed OData
 * metadata. The work runs in a fixed order. First a uniquely named folder is created and saved.
 * Then a location constant holding the API location is created and saved in that folder. Last, the
 * service itself is built with its location expression pointing at that constant, filled from the
 * API and metadata, and added to the folder. The second overload reads and checks the metadata
 * from a loaded contract first, then hands off to the first. Both overloads share
 * GetValidUniqueName to pick the names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class ConsumedODataServiceFactory : IConsumedODataServiceFactory
	{
		private readonly IDocumentTypeRegistry documentTypeRegistry;
		private readonly IImageParser      imageParser;
		private readonly IODataMetadataReader metadataReader;
		private readonly IStorageUI storageUI;
		private readonly IUsagesProvider                         usagesProvider;

		public ConsumedODataServiceFactory(IDocumentTypeRegistry documentTypeRegistry, IImageParser imageParser, IODataMetadataReader oDataMetadataReader, 
			IStorageUI storageUI, IUsagesProvider usagesProvider)
		{
			this.documentTypeRegistry      = documentTypeRegistry;
			this.imageParser               = imageParser;
			this.metadataReader = oDataMetadataReader;
			this.storageUI      = storageUI;
			this.usagesProvider = usagesProvider;
		}

		public ConsumedODataService Create(IModule module, Api api, ODataMetadata metadata, IProgressInfo info)
		{
			// Folder names are checked as well, because a folder with this same name is created
			// next.
			var name = GetValidUniqueName<ConsumedODataServiceDocumentType>(api.Name, module, true);
			
			var folder = new Folder(module, name);
			module.AddFolder(folder);
			storageUI.SaveUnit(module.GetProject(), folder, info, true);
			
			// Only names in the constant scope are checked here, since the constant lives inside
			// the new folder. For example, an API named Orders gives a suggestion of
			// Orders_Location, which is then cleaned and made unique.
			var locationConstantName = GetValidUniqueName<ConstantDocumentType>($"{api.Name}_Location", module, false);
			var locationConstant = new Constant(folder, locationConstantName) { DefaultValue = api.Location() };
			// The identifier is kept so the service's location expression can refer to this
			// constant by name.
			var locationConstantIdentifier = locationConstant.Identifier;
			// No collision check is needed because the name was already made unique above.
			folder.AddDocument(locationConstant, raiseStructureChanged: true);
			storageUI.SaveUnit(module.GetProject(), locationConstant, info, true);

			info.ReportMessage($"Creating consumed OData service...");

			// CustomLocation becomes the expression "@" followed by the constant identifier, so
			// the service takes its location from the constant. The icon falls back to the
			// built-in consumed OData service icon when the API supplies none. UseQuerySegment
			// becomes the type's default when the metadata leaves it unset.
			var oDataService = new ConsumedODataService(folder, name)
			{
				HttpConfiguration =
				{
					CustomLocation = MicroflowExpression.FromString($"@{locationConstantIdentifier}")
				},
				Description         = api.Description,
				ApplicationId               = api.ApplicationUuid(),
				Icon                        = api.IconBytes() ?? imageParser.ToByteArray(EtoIcons.ConsumedODataService),
				UseQuerySegment             = metadata.SupportsQuerySegment ?? default,
				ServiceName                 = api.Name,
				Version                     = api.Version,
				Validated                   = api.Validated,
				CatalogUrl                  = api.ViewInCatalogUrl()
			};
			oDataService.ValidatedEntities.AddRange(api.ValidatedEntities());
			// The environment type arrives as a string and is parsed into the enum before the
			// contract is updated with this endpoint and metadata.
			oDataService.UpdateContractWithEndpoint(api.Id, EnvironmentTypeParser.FromString(api.EnvironmentType()), metadata);
			oDataService.UpdateServiceState();
			// MetadataUrl is read from the location only after the contract and service state have
			// been updated.
			oDataService.MetadataUrl       = oDataService.MetadataUrlFromLocation;
			// Added, and saved, only after every property is set.
			folder.AddDocument(oDataService, save: true, raiseStructureChanged: true);

			return oDataService;
		}

		public Result<ConsumedODataService> Create(LoadApiResult loadApiResult, IModule module, Func<ISchema, Result> isSupported, IProgressInfo info)
		{
			// The support check's result is combined with a success that carries the metadata.
			// This lets the final step receive the metadata itself. A failed metadata lookup or a
			// failed support check stops the chain before any folder, constant or service is
			// created.
			return loadApiResult.Contracts.GetMetadata().Then(contract =>
			{
				info.ReportMessage($"Reading metadata...");

				// The hash is computed from the expanded metadata and its includes, and then
				// passed into Read along with the references.
				var hash = MetadataHasher.From(contract.ExpandMetadata, contract.Includes);
				// References are read first and listed once, because Read needs them as input.
				var references = metadataReader.ReadReferences(contract.ExpandMetadata, contract.Includes).ToList();
				var metadata = metadataReader.Read(contract.ExpandMetadata, references, hash);

				return isSupported(metadata.Schema).And(Result.Success(metadata));
			})
			.Then(metadata => Create(module, loadApiResult.Api, metadata, info));
		}
		
		private string GetValidUniqueName<TDocumentType>(string suggestedName, IModule module, bool checkForFolderNames) where TDocumentType : INamedDocumentType
		{
			// First throws InvalidOperationException when no registered document type of
			// TDocumentType exists.
			var namedDocumentType = documentTypeRegistry.AllDocumentTypes.OfType<TDocumentType>().First();
			// Invalid characters are replaced before uniqueness is checked, so the clean name is
			// what gets compared.
			var newName           = suggestedName.ReplaceInvalidChars();
			// When checkForFolderNames is false, an empty list is appended, so only names in the
			// document type's scope count.
			var namesToConvert = module.GetNamesInScope(namedDocumentType)
				.Concat(checkForFolderNames ? module.GetFolderNames() : new List<string>());
			
			// The callback turns each candidate name into an identifier of the requested document
			// type.
			return usagesProvider.GetUniqueName(module.GetProject(), newName, namesToConvert,
				n => namedDocumentType.CreateIdentifier(module, n));
		}
	}
}
