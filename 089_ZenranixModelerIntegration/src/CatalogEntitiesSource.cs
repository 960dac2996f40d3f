/*
 * Adds a catalog entity to a domain model as a consumed (external) entity placed at the drop
 * location. Apply picks one of the environments the entity is published in, asking the caller
 * through a callback when there is more than one. It then fetches the service details from the
 * catalog and rejects an entity the matching consumed service already holds. It reads the
 * service's metadata contract and checks that the entity is supported. It reuses the module's
 * consumed OData service with the same name and version or creates one, along with a location
 * constant. The entity is created inside an undoable document update, and then the service is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    public class CatalogEntitiesSource
    {
        private readonly Catalog.Entity entity;
        private readonly ICatalog catalog;
        private readonly IODataMetadataReader metadataReader;
        private readonly IStorageUI storageUI;
        private readonly IUpdaterFactory updaterFactory;

        public CatalogEntitiesSource(Catalog.Entity entity, ICatalog catalog, IODataMetadataReader metadataReader, IStorageUI storageUI, IUpdaterFactory updaterFactory)
        {
            this.entity = entity;
            this.catalog = catalog;
            this.metadataReader = metadataReader;
            this.storageUI = storageUI;
            this.updaterFactory = updaterFactory;
        }

        /// <summary>
        /// Returns a failed Result for each problem the checks below detect. It returns Success
        /// with no model changes when the user cancels the environment choice.
        /// </summary>
        public Result Apply(IDomainModel domainModel, PointF dropLocation, Func<List<Catalog.Environment>, Catalog.Environment> chooseEnvironment)
        {
            string selfLink = null;
            // Environments with a null or empty Location are dropped. For example, three
            // environments where one has no Location leave two, so the caller's chooseEnvironment
            // callback decides.
            var possibleEnvironments = entity.PublishedBy.PublishedInEnvironments.Where(env => !string.IsNullOrEmpty(env.Location)).ToList();

            switch (possibleEnvironments.Count)
            {
                case 0:
                    return Result.Failure(ProblemDescriptions.CE0699__ENTITY_NOT_PUBLISHED_IN_ANY_ENVIRONMENTS);
                case 1:
                    selfLink = possibleEnvironments.Single().SelfLink;
                    break;
                default:
                    var selectedEnvironment = chooseEnvironment(possibleEnvironments);
                    // A null choice is treated as a cancellation, not as an error.
                    if (selectedEnvironment == null) return Result.Success();

                    selfLink = selectedEnvironment.SelfLink;
                    break;
            }
            
            // The SelfLink of the chosen environment is the URL the catalog requests the service
            // details from.
            var serviceDetailsResult = catalog.GetServiceDetails(selfLink);
            if (serviceDetailsResult.Failed) return serviceDetailsResult.WithoutValue();
            
            var serviceDetails = serviceDetailsResult.Value;
            if (serviceDetails == null)
                return Result.Failure(ProblemDescriptions.CE0679__THERE_ARE_NO_DETAILS_FOR_THIS_SERVICE);
            
            var module = domainModel.Container;
            
            // A service matches only on both service name and version text, so a new version of a
            // service leads to a separate consumed service.
            var consumedService = module.GetDocuments<ConsumedODataService>()
                                        .FirstOrDefault(s => s.ServiceName == serviceDetails.Service.Name &&
                                                             s.Version == serviceDetails.VersionText);
            // Entity names are compared case-insensitively. When no service matched, the
            // null-conditional yields null, the comparison with true is false, and processing
            // continues.
            if (consumedService?.Entities.Any(ent =>
                    string.Equals(ent.Name, entity.Name, StringComparison.OrdinalIgnoreCase)) == true)
                return Result.Failure(ProblemDescriptions.CE0843__THIS_ENTITY_ALREADY_IN_YOUR_PROJECT_IN_SERVICE_CONSUMEDSERVICE(consumedService.ToString()));
            
            // Only the first contract of type "Metadata" is used. Its raw Value is the document
            // handed to the metadata reader and stored on a new service.
            var contract = serviceDetails.Contracts.FirstOrDefault(c => c.Type == "Metadata");
            var metadataContent = contract?.Value;
            if (string.IsNullOrEmpty(metadataContent))
                return Result.Failure(ProblemDescriptions.CE0680__THERE_NO_METADATA_FOR_THIS_SERVICE);

            var parsedMetadata = metadataReader.Read(metadataContent, new List<MetadataReference>());
            // The supported check returns its own failure unchanged, so the caller sees the
            // reader's problem description.
            var supportedCheck = parsedMetadata.IsSupported(entity.Name);
            if (supportedCheck.Failed)
            {
                return supportedCheck;
            }
            
            // A service is only created after every check has passed, so a rejected drop leaves
            // the module untouched.
            consumedService = consumedService ?? CreateService(serviceDetails, module, metadataContent, parsedMetadata.ODataVersion);

            var updater = updaterFactory.Create(domainModel.GetProject());
            // The entity is created under both the undo manager and the project updater, labelled
            // "add entities". If CreateEntity returns null, no location is set and Apply still
            // reports Success.
            UndoManager.JustDo(consumedService, () =>
            {
                updater.UpdateDocument(domainModel, "add entities", () =>
                {
                    var consumedEntity = parsedMetadata.CreateEntity(consumedService, entity.Name);
                    if (consumedEntity != null)
                    {
                        consumedEntity.Location = dropLocation;
                    }
                });
            });
            // Listeners are notified only after the update block has finished.
            domainModel.RaiseContentsChanged();

            storageUI.SaveUnit(module.GetProject(), consumedService, null);
            return Result.Success();
        }

        /// <summary>
        /// Works in two undo steps whose order matters. The first creates a constant named after
        /// the service plus "_Location", holding the service location, adds it to the module, saves
        /// it, and records its identifier. The second creates the service, whose custom location
        /// expression refers to that constant as "@" followed by the identifier. Swapping the steps
        /// would leave constantId null when the expression is built.
        /// </summary>
        private ConsumedODataService CreateService(ServiceDetails serviceDetails, IModule module, string metadataContent, ODataVersion oDataVersion)
        {
            ConstantIdentifier constantId = null;

            UndoManager.JustDo(module, () =>
            {
                var uniqueDocumentName = GetValidUniqueName<NamedDocumentTypeWithInterface<Constant, IConstant>>(serviceDetails.Service.Name + "_Location", module);
                    
                var constant = new Constant(module, uniqueDocumentName)
                {
                    DefaultValue = serviceDetails.Location
                };

                constantId = constant.Identifier;
                    
                module.AddDocument(constant, false, false, true);
                storageUI.SaveUnit(module.GetProject(), constant, null);
            });

            ConsumedODataService result = null;
            
            UndoManager.JustDo(module, () =>
            {
                var uniqueDocumentName = GetValidUniqueName<ConsumedODataServiceDocumentType>(serviceDetails.Service.Name, module);

                result = new ConsumedODataService(module, uniqueDocumentName)
                {
                    ServiceName = serviceDetails.Service.Name,
                    Version = serviceDetails.VersionText,
                    ODataVersion = oDataVersion,
                    Metadata = metadataContent,
                    HttpConfiguration =
                    {
                        CustomLocation = MicroflowExpression.FromString($"@{constantId}")
                    }
                };

                // Assigned after the object initializer has run, so MetadataUrlFromLocation is
                // read from the fully configured service.
                result.MetadataUrl = result.MetadataUrlFromLocation;
                
                module.AddDocument(result, false, true, true);
            });

            return result;
        }
        
        /// <summary>
        /// Looks up the first registered document type of the requested kind, which throws if none
        /// is registered. It replaces invalid characters in the suggested name and lets the module
        /// make the name unique among its documents.
        /// </summary>
        private static string GetValidUniqueName<TDocumentType>(string suggestedName, IModule module) where TDocumentType: INamedDocumentType
        {
            var documentType = PluginBase<DocumentTypeRegistry>.Instance.AllDocumentTypes.OfType<TDocumentType>().First();
            var validName = NameUtil.ReplaceInvalidChars(suggestedName);
            return module.GetUniqueDocumentName(documentType, validName);
        }
    }
}
