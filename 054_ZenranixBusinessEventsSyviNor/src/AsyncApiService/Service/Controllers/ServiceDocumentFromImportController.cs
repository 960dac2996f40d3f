/*
 * Backs a service document whose contract came from an import. The constructor parses the stored
 * AsyncAPI text into a DefinitionModel, and the read-only overrides pass its name, summary,
 * description and events to the base ServiceDocumentController. The setters throw and
 * CanEditDefinition is false; the definition changes only through ReImportContract, which replaces
 * the stored contract and the parsed model together inside one model transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers
{
    internal class ServiceDocumentFromImportController : ServiceDocumentController
    {
        /// <summary>
        /// Parsed form of the document's contract; only ReImportContract replaces it, together with
        /// document.Document.
        /// </summary>
        private DefinitionModel definitionModel;

        public ServiceDocumentFromImportController(
            IModel model,
            IBusinessEventService serviceDocument,
            IParser parser,
            IDockingWindowService dockingWindowService,
            IFindResultsPaneService findResultsPaneService,
            ISelectorDialogService selectorDialogService,
            IAnalyticsService analyticsService,
            IAppService appService,
            IThemeService themeService,
            IModelGenerator modelGenerator)
            : base(
                model,
                serviceDocument,
                dockingWindowService,
                findResultsPaneService,
                selectorDialogService,
                analyticsService,
                appService,
                themeService,
                modelGenerator)
        {
            // Parsing needs a contract, so an empty or null document fails this assertion before
            // the parser runs.
            Assert.IsNotNullOrEmpty(serviceDocument.Document, nameof(serviceDocument.Document));
            definitionModel = parser.GetDefinitionModelFromAsyncApiContract(serviceDocument.Document);
        }

        public override bool CanEditDefinition => false;

        protected override DefinitionModel DefinitionModel => definitionModel;

        public override string ServiceName
        {
            get => definitionModel.ServiceName;
            set => throw new NotImplementedException("can't set service name");
        }
        public override string Summary
        {
            get => definitionModel.Summary;
            set => throw new NotImplementedException("can't set summary");
        }
        public override string Description
        {
            get => definitionModel.Description;
            set => throw new NotImplementedException("can't set description");
        }
        public override string? EventNamePrefix
        {
            // Imported services always report an empty prefix, whatever the contract contains.
            get => string.Empty;
            set => throw new NotImplementedException("can't set event prefix");
        }
        /// <summary>
        /// An event with both CanPublish and CanSubscribe set appears in both lists.
        /// </summary>
        public override IEnumerable<EventDefinitionModel> EventsForPublish => DefinitionModel.Events.Where(i => i.CanPublish);
        public override IEnumerable<EventDefinitionModel> EventsForSubscribe => DefinitionModel.Events.Where(i => i.CanSubscribe);

        /// <summary>
        /// updateOtherModelElements runs inside the same transaction, so its changes are committed
        /// or rolled back together with the new contract text.
        /// </summary>
        public void ReImportContract(string contract, DefinitionModel newDefinitionModel, Action updateOtherModelElements)
        {
            using (var transaction = model.StartTransaction("update AsyncAPI document"))
            {
                try
                {
                    document.Document = contract;
                    definitionModel = newDefinitionModel;
                    updateOtherModelElements();
                }
                catch (Exception)
                {
                    // Rollback undoes the model changes made in the transaction, including the
                    // document text, before the exception is rethrown to the caller.
                    transaction.Rollback();
                    throw;
                }
                // Commit is reached only after all three steps succeed.
                transaction.Commit();
            }
        }
    }
}
