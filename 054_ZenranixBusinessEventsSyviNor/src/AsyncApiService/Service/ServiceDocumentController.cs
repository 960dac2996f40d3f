/*
 * Serves as the abstract base for the service-document editor. It holds the model and the business
 * event service, and it finds the publish and subscribe implementations by filtering the
 * document's operations on the exact strings "publish" and "subscribe". Events that still lack an
 * implementation are found by matching operation MessageName against EventNameWithoutPrefix.
 * Subclasses supply the definition model, the editable name, summary, description and prefix, the
 * event lists, and whether editing is allowed. Changing a subscribe microflow and deleting an
 * operation each run in their own named model transaction. Deleting also reports to analytics and
 * syncs the project with the file system.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;

internal abstract class ServiceDocumentController
{
    /// <summary>
    /// The Get*Icon methods scale the theme images to 16 by 16 pixels.
    /// </summary>
    private const int ICON_SIZE = 16;
    private readonly IDockingWindowService _dockingWindowService;
    private readonly IFindResultsPaneService _findResultsPaneService;
    private readonly ISelectorDialogService _selectorDialogService;
    private readonly IAnalyticsService analyticsService;
    private readonly IAppService appService;
    private readonly IThemeService _themeService;
    private readonly IModelGenerator modelGenerator;
    /// <summary>
    /// The business event service is exposed as document, and its Id is what analytics events send
    /// as document_id.
    /// </summary>
    public readonly IBusinessEventService document;
    public readonly IModel model;

    protected ServiceDocumentController(IModel model, IBusinessEventService businessEventService, IDockingWindowService dockingWindowService, IFindResultsPaneService findResultsPaneService, ISelectorDialogService selectorDialogService, IAnalyticsService analyticsService, IAppService appService, IThemeService themeService, IModelGenerator modelGenerator)
    {
        _dockingWindowService = dockingWindowService;
        _findResultsPaneService = findResultsPaneService;
        _selectorDialogService = selectorDialogService;
        this.analyticsService = analyticsService;
        this.appService = appService;
        this._themeService = themeService;
        this.modelGenerator = modelGenerator;
        this.document = businessEventService;
        this.model = model;
    }

    /// <summary>
    /// Returns the list from DefinitionModel.Events itself rather than a copy, so changes made
    /// through Messages change the definition model.
    /// </summary>
    public List<EventDefinitionModel> Messages => DefinitionModel.Events;

    /// <summary>
    /// Each access calls GetOperationImplementations again and keeps only the operations whose
    /// string matches exactly and with the same case.
    /// </summary>
    public IEnumerable<IServiceOperation> PublishOperations =>
        document.GetOperationImplementations().Where(i => i.Operation == "publish");

    public IEnumerable<IServiceOperation> SubscribeOperations =>
        document.GetOperationImplementations().Where(i => i.Operation == "subscribe");

    /// <summary>
    /// The grids show when the definition is read-only or when at least one publish or subscribe
    /// implementation exists. An editable document with no implementations hides them.
    /// </summary>
    public bool ShouldShowImplementationGrids => !CanEditDefinition || PublishOperations.Any() ||
                                                 SubscribeOperations.Any();

    public abstract bool CanEditDefinition { get; }

    /// <summary>
    /// Each event rescans every implementation. An event counts as implemented only when a publish
    /// operation's MessageName equals its EventNameWithoutPrefix.
    /// </summary>
    public IEnumerable<EventDefinitionModel> PublishEventsWithoutImplementation => EventsForPublish.Where(i =>
        !document.GetOperationImplementations().Any(k =>
            k.Operation == "publish" && k.MessageName == i.EventNameWithoutPrefix));

    /// <summary>
    /// This is the same check for subscribe operations, compared against EventsForSubscribe.
    /// </summary>
    public IEnumerable<EventDefinitionModel> SubscribeEventsWithoutImplementation => EventsForSubscribe.Where(i =>
        !document.GetOperationImplementations().Any(k =>
            k.Operation == "subscribe" && k.MessageName == i.EventNameWithoutPrefix));

    protected abstract DefinitionModel DefinitionModel { get; }

    public abstract string ServiceName { get; set; }
    public abstract string Summary { get; set; }
    public abstract string Description { get; set; }
    public abstract string EventNamePrefix { get; set; }

    public abstract IEnumerable<EventDefinitionModel> EventsForPublish { get; }

    public abstract IEnumerable<EventDefinitionModel> EventsForSubscribe { get; }

    /// <summary>
    /// Maps subscribe to publish and publish to subscribe. Any other operation string throws
    /// InvalidOperationException before the document is searched.
    /// </summary>
    public IServiceOperation? GetOppositeOperationImplementation(IServiceOperation serviceOperation)
    {
        var oppositeAction = serviceOperation.Operation switch
        {
            "subscribe" => "publish",
            "publish" => "subscribe",
            _ => throw new InvalidOperationException("operation not found " + serviceOperation.Operation)
        };
        // Returns the first implementation of the same message name with the opposite operation,
        // or null when there is none.
        return document.GetOperationImplementations().FirstOrDefault(i =>
            i.MessageName == serviceOperation.MessageName && i.Operation == oppositeAction);
    }

    public Image GetNPEIcon()
    {
        return new Bitmap(_themeService.NonPersistentEntity, ICON_SIZE, ICON_SIZE);
    }

    public Image GetPEIcon()
    {
        return new Bitmap(_themeService.Entity, ICON_SIZE, ICON_SIZE);
    }

    public Image GetMFIcon()
    {
        return new Bitmap(_themeService.MicroflowCall, ICON_SIZE, ICON_SIZE);
    }

    public void EditPublishEvent(Control owner, IServiceOperation? message)
    {
        // A null operation opens nothing. Otherwise the view is created and this method does not
        // keep a reference to it.
        if (message == null) return;
        new EditPublishOperationView(owner, message, this, _dockingWindowService, _findResultsPaneService,
            _themeService, modelGenerator);
    }

    public void EditSubscribeEvent(Control owner, IServiceOperation? message)
    {
        if (message == null) return;
        new EditSubscribeOperationView(owner, message, this, _dockingWindowService, _selectorDialogService,
            _themeService);
    }

    public void EditSubscribeOperation(IServiceOperation SubscribeOperation,
        IQualifiedName<IMicroflow>? selectedMicroflow)
    {
        using (var transaction = model.StartTransaction("Edit business event consume operation"))
        {
            // selectedMicroflow may be null. The ! only hides the nullable warning, so a null
            // value is passed straight to the Microflow setter.
            SubscribeOperation.Microflow = selectedMicroflow!;
            transaction.Commit();
        }
    }

    public void DeleteOperationImplementation(IServiceOperation operation)
    {
        using (var transaction = model.StartTransaction("Delete Operation"))
        {
            // The removal is committed before the analytics switch runs. An operation string that
            // maps to neither Publish nor Subscribe throws ArgumentOutOfRangeException after the
            // commit, so the deletion stands but the file-system sync below is skipped.
            document.RemoveOperationImplementation(operation);
            transaction.Commit();
            switch (operation.Operation.ToOperationActionEnum())
            {
                case OperationAction.Publish:
                    analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_SEND_EVENT_DELETED",
                        new Dictionary<string, string>
                        {
                            { "event_name", operation.MessageName },
                            { "document_id", document.Id }
                        });
                    break;
                case OperationAction.Subscribe:
                    analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_RECEIVE_EVENT_DELETED",
                        new Dictionary<string, string>
                        {
                            { "event_name", operation.MessageName },
                            { "document_id", document.Id }
                        });
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // This line is reached only when the switch completes without throwing. It runs after
            // the commit and the analytics event, while still inside the using block.
            appService.SynchronizeWithFileSystem(model);
        }
    }
}
