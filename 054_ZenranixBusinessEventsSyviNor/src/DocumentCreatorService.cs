/*
 * Makes the model changes for business event services: an empty service with a new definition, or
 * one built from an AsyncAPI contract read from a file or given as text. File-based creation and
 * import each run inside a model transaction that is committed only on success, then send an
 * analytics event carrying the new document id. Name availability is checked recursively against
 * all documents in the module. A taken name yields null, while a contract whose service name is
 * already imported throws.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using static Zenranix.BusinessEvents.SyviNor.AsyncApiContract.Reader;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using IDocument = Zenranix.StudioPro.ExtensionsAPI.Model.Projects.IDocument;

namespace Zenranix.BusinessEvents.SyviNor
{
    [Export(typeof(IDocumentCreatorService))]
    internal class DocumentCreatorService : IDocumentCreatorService
    {
        private IAnalyticsService analyticsService;
        private IContractValidator contractValidator;
        private IReader reader;
        private Zenranix.BusinessEvents.ZenranixBuildExtension.IModelGenerator modelGenerator;

        [ImportingConstructor()]
        public DocumentCreatorService(IAnalyticsService analyticsService, IContractValidator contractValidator, IReader reader, Zenranix.BusinessEvents.ZenranixBuildExtension.IModelGenerator modelGenerator)
        {
            this.analyticsService = analyticsService;
            this.contractValidator = contractValidator;
            this.reader = reader;
            this.modelGenerator = modelGenerator;
        }

        /// <summary>
        /// Returns null, before any transaction starts, when the name is taken; module lookup
        /// throws if the folder has no module.
        /// </summary>
        public IBusinessEventService CreateService(IModel model, IFolderBase folderBase, string name)
        {
            IModule module = GetModuleFromFolderBase(folderBase);
            if (!IsDocumentNameAvailable(name, module))
            {
                return null;
            }

            using (var transaction = model.StartTransaction("Create Business Events service"))
            {
                IBusinessEventService businessEvents = model.Create<IBusinessEventService>();
                businessEvents.Name = name;
                businessEvents.Definition = model.Create<IBusinessEventDefinition>();
                // The service name is made unique across the whole model root, while the document
                // name is only checked within its module.
                businessEvents.Definition.ServiceName = ModelGenerator.GetUniqueDocumentName(name, model.Root);
                folderBase.AddDocument(businessEvents);

                // Committing before the analytics call means the event is sent only for a
                // committed document.
                transaction.Commit();
                analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_CREATED", new Dictionary<string, string> { { "document_id", businessEvents.Id } });
                return businessEvents;
            }
        }

        public IBusinessEventService ImportService(IModel model, IFolderBase folderBase, string name, string filePath)
        {
            // A rejected contract returns null without starting a transaction. Reader exceptions
            // arrive as BusinessEventsExtensionException.
            if (!ImportContract(filePath, out var result))
            {
                return null;
            }

            using (var transaction = model.StartTransaction("Create Business Events service"))
            {
                // Can return null when the name is taken, and then null is returned without a
                // commit.
                var businessEvents = CreateServiceFromContract(model, folderBase, name, result.Item1, result.Item2);
                if (businessEvents == null)
                {
                    return null;
                }
                transaction.Commit();

                analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_IMPORTED_ASYNCAPI_CONTRACT", new Dictionary<string, string> { { "document_id", businessEvents.Id } });
                return businessEvents;
            }
        }

        /// <summary>
        /// Parses the contract text and names the document after the contract's service name, made
        /// unique across the model root. Unlike the other two entry points, it starts no
        /// transaction and sends no analytics. It also returns the parsed model even when the
        /// service is null.
        /// </summary>
        public (IBusinessEventService, DefinitionModel) CreateServiceFromApiAndContract(IModel model, IFolderBase folderBase, IApi api, string contract)
        {
            DefinitionModel importedResult = reader.ParseContractAndValidate(contract);
            string documentName = ModelGenerator.GetUniqueDocumentName(importedResult.ServiceName, model.Root);
            return (CreateServiceFromContract(model, folderBase, documentName, importedResult, contract), importedResult);
        }

        private IBusinessEventService CreateServiceFromContract(IModel model, IFolderBase folderBase, string name, DefinitionModel definitionModel, string contract)
        {
            // The duplicate-contract check runs before the name check, so a contract conflict
            // throws even when the name is also taken.
            if (!contractValidator.ServiceNameInContractIsUnique(model, definitionModel, out var serviceName, out var whereConflictExists))
            {
                throw new BusinessEventsExtensionException(
                    $"An AsyncAPI document with service name '{serviceName}' is already imported in {whereConflictExists}. " +
                    $"To import the document again, go to the service document and choose to re-import AsyncAPI document there.");
            }

            IModule module = GetModuleFromFolderBase(folderBase);
            if (!IsDocumentNameAvailable(name, module))
            {
                return null;
            }

            IBusinessEventService businessEvents = model.Create<IBusinessEventService>();
            businessEvents.Name = name;
            // The service keeps the raw contract text, and unlike CreateService no separate
            // definition object is created here.
            businessEvents.Document = contract;
            folderBase.AddDocument(businessEvents);

            return businessEvents;
        }

        public bool IsDocumentNameAvailable(string documentName, IFolderBase module)
        {
            // Searches the folder and its subfolders for a document of any type with this name; no
            // match means the name is free.
            return ModelGenerator.GetDocumentOfTypeRecursive<IDocument>(module, documentName) == null;
        }

        private bool ImportContract(string fileName, out (DefinitionModel, string) importResult)
        {
            importResult = (null, null);
            try
            {
                // Only AsyncApiReaderException is converted below; any other exception passes
                // through unchanged.
                return reader.TryImportContractFromFileAndValidate(fileName, out importResult);
            }
            catch (AsyncApiReaderException e)
            {
                throw new BusinessEventsExtensionException(e.Message);
            }
        }

        private IModule GetModuleFromFolderBase(IFolderBase folderBase)
        {
            return modelGenerator.FindModuleForDocument(folderBase) ??
                throw new BusinessEventsExtensionException($"Module not found for provided folderBase");
        }
    }
}
