/*
 * Handles dropping a business event onto a domain model: it finds or creates the matching service
 * document, asks the user which implementations to add, and commits or rolls back the model
 * change. OnDrop records the drop location and domain model, opens a transaction and calls
 * SelectAndCreateEvents, which resolves the service and event into fields and shows the dialog.
 * The dialog's confirm event calls OnConfirmed, which reads those fields to add publish and
 * subscribe implementations inside the still open transaction. The whole interaction is one
 * transaction, committed only when the dialog returns OK.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System;
using System.Collections.Generic;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

using Microflows = Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

internal class DraggableBusinessEvent(IModel model,
    string? qualifiedServiceDocumentName,
    string? apiIdentifier,
    string eventName,
    IApiSource apiSource,
    IAnalyticsService analyticsService,
    IDockingWindowService dockingWindowService,
    IDocumentCreatorService documentCreatorService,
    IEventImplementationService eventImplementationService,
    Func<IEventsCache> getCache,
    IMessageBoxService messageBoxService,
    IThemeService themeService) : IDraggable
{
    private readonly IModel model = model;
    private readonly string? qualifiedServiceDocumentName = qualifiedServiceDocumentName;
    private readonly string? apiIdentifier = apiIdentifier;
    private readonly string eventName = eventName;
    private readonly IApiSource apiSource = apiSource;
    private readonly IDockingWindowService dockingWindowService = dockingWindowService;
    private readonly IDocumentCreatorService documentCreatorService = documentCreatorService;
    private readonly IEventImplementationService eventImplementationService = eventImplementationService;
    private readonly Func<IEventsCache> getCache = getCache;
    private readonly IMessageBoxService messageBoxService = messageBoxService;

    /// <summary>
    /// OnDrop and SelectAndCreateEvents set these before the dialog is shown, and OnConfirmed reads
    /// them, so they must be filled in that order.
    /// </summary>
    private Location? dropLocation;
    private IBusinessEventService? serviceDocument;
    private EventDefinitionModel? eventModel;
    private IDomainModel? domainModel;

    public string Description => "Add business event";

    public bool CanHandle(IAbstractUnit? dropTarget)
    {
        return dropTarget is IDomainModel;
    }

    public void OnDrop(IAbstractUnit dropTarget, DropEventArgs? args)
    {
        if (dropTarget is not IDomainModel domainModel)
        {
            return;
        }
        
        this.dropLocation = args?.Location;
        this.domainModel = domainModel;
            
        using ITransaction transaction = this.model.StartTransaction("Add business event operation(s)");
        try
        {
            this.SelectAndCreateEvents(transaction);
        }
        catch (BusinessEventsExtensionException ex)
        {
            this.messageBoxService.ShowError(ex.Message, null, null); 
            transaction.Rollback();
        }
    }

    private void SelectAndCreateEvents(ITransaction transaction)
    {
        if (this.qualifiedServiceDocumentName is null && this.apiIdentifier is null)
        {
            throw new BusinessEventsExtensionException("No existing service document or Api provided.");
        }
        
        (IBusinessEventService, DefinitionModel)? service = (this.qualifiedServiceDocumentName != null)
            ? this.getCache()?.FindService(this.qualifiedServiceDocumentName)
            : CreateService(this.apiIdentifier!, (IFolderBase)this.domainModel!.Container);
        
        // A qualified service name means the service document already exists and is looked up in
        // the cache; otherwise a new one is created from the API in the domain model's folder. A
        // null cache or no match in the cache ends here.
        if (service is null)
        {
            throw new BusinessEventsExtensionException("Service not found.");
        }
        this.serviceDocument = service?.Item1;
        
        // The event is matched by exact EventName; if several share a name, the first match wins.
        this.eventModel = service?.Item2.Events
            .FirstOrDefault(e => e.EventName == this.eventName);
        if (this.eventModel is null)
        {
            throw new BusinessEventsExtensionException("Event " + this.eventName + " not found.");
        }

        var dialog = new AddBusinessEventDialog(this.eventModel, this.messageBoxService, themeService);
        dialog.OnEventsConfirmed += OnConfirmed;
        
        // The dialog blocks until closed. OK commits whatever OnConfirmed added, and Cancel rolls
        // it back, including a service document that CreateService may have created.
        if (DialogBuilder.ShowOkCancelDialog(Eto.Forms.Application.Instance.MainForm, dialog))
        {
            transaction.Commit();
        }
        else
        {
            transaction.Rollback();
        }
    }

    internal void OnConfirmed(object? sender,
        (bool shouldAddPublishImplementation, bool shouldAddSubscribeImplementation) selection)
    {
        // When both implementations are added, publish goes at the drop point and subscribe 20
        // units right and down from it; a drop at (100, 50) gives (100, 50) and (120, 70). Without
        // a drop location the base is (0, 0), so subscribe lands at (20, 20) when publish is also
        // added.
        var microflowLocation = this.dropLocation;

        if (selection.shouldAddPublishImplementation)
        {
            this.eventImplementationService.AddPublishEventImplementation(this.model, this.eventModel!,
                this.serviceDocument!, domainModel!,
                dropLocation.GetValueOrDefault(), null);
            microflowLocation = new Location(dropLocation.GetValueOrDefault().X + 20, dropLocation.GetValueOrDefault().Y + 20);
        }

        if (selection.shouldAddSubscribeImplementation)
        {
            Microflows.IMicroflow? subscribeMf = this.eventImplementationService.AddSubscribeEventImplementation(this.model, this.eventModel!,
                this.serviceDocument!, domainModel!,
                microflowLocation.GetValueOrDefault(), null, null);
            this.dockingWindowService.TryOpenEditor(subscribeMf, null);
        }
        
        // One analytics event is sent per confirmation, even if neither option was selected.
        analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_EVENT_FROM_DATA_HUB",
            new Dictionary<string, string>()
                { { "event_name", this.eventModel!.EventName } });
    }

    private (IBusinessEventService, DefinitionModel) CreateService(string apiIdentifier, IFolderBase folder)
    {
        // The API is loaded by blocking on the async call, so OnDrop waits for it.
        var loadApiResult = this.apiSource.LoadApi(apiIdentifier).GetAwaiter().GetResult();
        var contract = loadApiResult?.GetAsyncApiContract();
        if (contract is null)
        {
            throw new BusinessEventsExtensionException("AsyncAPI contract not found.");
        }

        if (loadApiResult?.Api is null)
        {
            throw new BusinessEventsExtensionException("Api not found.");
        }

        (IBusinessEventService service, DefinitionModel definitionModel) =
            this.documentCreatorService.CreateServiceFromApiAndContract(this.model, folder,
                loadApiResult.Api,
                contract);
        // The service and its source API link are made inside the drop transaction, so rolling
        // back removes them together.
        var sourceApi = this.apiSource.CreateSourceApi(service, loadApiResult.Api);
        service.SourceApi = sourceApi;

        return (service, definitionModel);
    }
}
