/*
 * Registers, through MEF, an app explorer extension for business event service documents, and
 * decides for each document which icon and which editor tab to show. The importing constructor
 * receives the platform and contract services and keeps them in fields for later use. TryGetIcon
 * and EditDocument make the same two checks in the same order. A document that owns its definition
 * is treated as a publishing service; failing that, a document from an import flow is treated as a
 * consumed service; any other document throws. EditDocument then places the chosen controller in a
 * ServiceDocumentView and exposes that view through a tab view model.
 */
using System;
using System.ComponentModel.Composition;
using Eto.Forms;
using Eto.Drawing;

using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    /// <summary>
    /// The export is keyed on the open generic AppExplorerExtension contract, and the generic
    /// argument IBusinessEventService ties this extension to business event service documents.
    /// </summary>
    [Export(typeof(AppExplorerExtension<>))]
    public class
        ServiceDocumentExplorerExtension : AppExplorerExtension<IBusinessEventService>
    {
        /// <summary>
        /// These services are held only so they can be passed on to the controllers and the view
        /// built in EditDocument.
        /// </summary>
        private readonly IThemeService themeService;
        private readonly IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService;
        private readonly IMessageBoxService messageBoxService;
        /// <summary>
        /// Only the import controller receives the parser, while importService, reader and reImport
        /// are passed only to the view.
        /// </summary>
        private readonly IParser parser;
        private readonly AsyncApiContract.IImport importService;
        private readonly AsyncApiContract.IReader reader;
        private readonly AsyncApiContract.IReImport reImport;
        private readonly IAppService appService;
        private readonly IFindResultsPaneService findResultsPaneService;
        private readonly IAnalyticsService analyticsService;
        private readonly IModelGenerator modelGenerator;
        private readonly IDockingWindowService dockingWindowService;
        private readonly ISelectorDialogService selectorDialogService;
        private readonly AsyncApiContract.IExport export;
        private readonly IEventImplementationService eventImplementationService;
        private readonly ICharValidations charValidations;

        /// <summary>
        /// MEF builds the extension through this constructor and supplies every parameter from its
        /// catalog.
        /// </summary>
        [ImportingConstructor]
        public ServiceDocumentExplorerExtension(
            IConfigurationService configurationService,
            IThemeService themeService,
            IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService,
            IMessageBoxService messageBoxService,
            IParser parser,
            AsyncApiContract.IImport importService,
            AsyncApiContract.IReader reader,
            AsyncApiContract.IReImport reImport,
            IAppService appService,
            IFindResultsPaneService findResultsPaneService,
            IAnalyticsService analyticsService,
            IModelGenerator modelGenerator,
            IDockingWindowService dockingWindowService,
            ISelectorDialogService selectorDialogService,
            AsyncApiContract.IExport export,
            IEventImplementationService eventImplementationService,
            ICharValidations charValidations)
        {
            this.themeService = themeService;
            this.editDefinitionAttributesInSyncService = editDefinitionAttributesInSyncService;
            this.messageBoxService = messageBoxService;
            this.parser = parser;
            this.importService = importService;
            this.reader = reader;
            this.reImport = reImport;
            this.appService = appService;
            this.findResultsPaneService = findResultsPaneService;
            this.analyticsService = analyticsService;
            this.modelGenerator = modelGenerator;
            this.dockingWindowService = dockingWindowService;
            this.selectorDialogService = selectorDialogService;
            this.export = export;
            this.eventImplementationService = eventImplementationService;
            this.charValidations = charValidations;
        }

        public override Image TryGetIcon(IBusinessEventService document)
        {
            // The owner check runs first, so a document for which both checks are true gets the
            // publish icon.
            if (document.IsOwnerOfDefinition())
            {
                return themeService.BusinessEventPublish;
            }
            if (document.IsImportFlow())
            {
                return themeService.BusinessEventConsume;
            }
            // When neither kind matches, icon lookup fails with an exception instead of returning
            // a default image.
            throw new InvalidOperationException("unsupported document type");
        }

        /// <summary>
        /// Each call builds a new controller, view and tab model, so every opened tab works on its
        /// own instances.
        /// </summary>
        public override DocumentTabViewModelBase EditDocument(IBusinessEventService document)
        {
            DocumentTabViewModel tabModel = new DocumentTabViewModel();
            ServiceDocumentController controller;
            if (document.IsOwnerOfDefinition())
            {
                // The owner controller gets the services needed to edit and export the definition,
                // and the import controller below gets the parser instead.
                controller = new ServiceDocumentOwnerController(CurrentApp, document, editDefinitionAttributesInSyncService, messageBoxService, dockingWindowService, findResultsPaneService, selectorDialogService,charValidations, analyticsService, export, appService, eventImplementationService, themeService, modelGenerator);
            }
            else if (document.IsImportFlow())
            {
                controller = new ServiceDocumentFromImportController(CurrentApp, document, parser, dockingWindowService, findResultsPaneService, selectorDialogService, analyticsService, appService, themeService, modelGenerator);
            }
            else
            {
                throw new InvalidOperationException("unsupported document type");
            }
            // One view type serves both kinds of document and receives the chosen controller
            // through its base type ServiceDocumentController.
            var view = new ServiceDocumentView(controller, editDefinitionAttributesInSyncService, messageBoxService, themeService, importService, reader, reImport, appService, findResultsPaneService, analyticsService, modelGenerator, charValidations, eventImplementationService);

            // Application.Instance.Invoke runs UpdateMainLayout on the Eto UI thread, whatever
            // thread reports the document change.
            tabModel.OnDocumentChanged = () => Application.Instance.Invoke(view.UpdateMainLayout);
            // Expand = true lets the view's content fill the free space of the tab's stack layout.
            tabModel.Controls.Add(new StackLayoutItem(view.Content) { Expand = true });
            // Focus requests for the tab are forwarded to the view's own focus handler.
            tabModel.FocusElement = view.OnFocusElement;

            return tabModel;
        }
    }
}
