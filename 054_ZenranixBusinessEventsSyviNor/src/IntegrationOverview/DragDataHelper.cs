/*
 * Converts business-event drag payloads to and from JSON strings and turns a received payload into
 * a draggable object. Both CreateDragDataString overloads pack a service name, an API identifier
 * and an event name into the private DragData record. CreateDragObject parses such a string and,
 * if it names an event and at least one of a service or an API, builds a DraggableBusinessEvent.
 * That object is given the services injected through the importing constructor.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using IApi = Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System.ComponentModel.Composition;

[Export(typeof(IDragDataHelper))]
internal class DragDataHelper : IDragDataHelper
{
    private readonly IAnalyticsService analyticsService;
    private readonly IDockingWindowService dockingWindowService;
    private readonly IDocumentCreatorService documentCreatorService;
    private readonly IEventImplementationService eventImplementationService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IThemeService themeService;

    [ImportingConstructor]
    public DragDataHelper(IAnalyticsService analyticsService,
        IDockingWindowService dockingWindowService,
        IDocumentCreatorService documentCreatorService,
        IEventImplementationService eventImplementationService,
        IMessageBoxService messageBoxService,
        IThemeService themeService)
    {
        this.analyticsService = analyticsService;
        this.dockingWindowService = dockingWindowService;
        this.documentCreatorService = documentCreatorService;
        this.eventImplementationService = eventImplementationService;
        this.messageBoxService = messageBoxService;
        this.themeService = themeService;
    }

    public string CreateDragDataString(
        EventDefinitionModel eventDefinitionModel,
        IQualifiedName<IBusinessEventService>? serviceName,
        string? apiIdentifier)
    {
        // The service name is the full name when a service document exists; the API identifier
        // stays as passed and may also be null.
        var result = new DragData(serviceName?.FullName, apiIdentifier, eventDefinitionModel.EventName);
        return result.Serialize();
    }

    public string CreateDragDataString(IApi api, BusinessEvent businessEvent, IQualifiedName<IBusinessEventService> serviceName)
    {
        // A payload without EventName would be refused by CreateDragObject, so an event lacking a
        // fully qualified name fails here with the extension exception.
        var eventFullyQualifiedName = businessEvent.FullyQualifiedName
            ?? throw new BusinessEventsExtensionException("The event does not have a fully qualified name.");
        // Here the API identifier is the endpoint URI, so the payload carries both a service name
        // and an API identifier.
        var result = new DragData(serviceName?.FullName, api.GetEndpointUri(), eventFullyQualifiedName);
        return result.Serialize();
    }

    public IDraggable? CreateDragObject(IModel model, Func<IEventsCache> getCache, string dragData, IApiSource apiSource)
    {
        var data = DragData.Deserialize(dragData);
        // A payload is usable only with an event name plus a service name or an API identifier;
        // otherwise no drag object is offered. A JSON literal null also lands here.
        if (data is null || data.EventName is null || (data.ServiceName is null && data.ApiIdentifier is null))
        {
            return null;
        }

        return new DraggableBusinessEvent(model, data.ServiceName, data.ApiIdentifier, data.EventName,
            apiSource,
            analyticsService, dockingWindowService, documentCreatorService, eventImplementationService, getCache,
            messageBoxService, themeService);
    }

    private record DragData(
    string? ServiceName,
    string? ApiIdentifier,
    string? EventName
    )
    {
        /// <summary>
        /// Null properties are left out when writing, and names match case-insensitively when
        /// reading. For example, ("Mod.Svc", null, "OrderCreated") serializes to
        /// {"ServiceName":"Mod.Svc","EventName":"OrderCreated"}, and the missing key reads back as
        /// null.
        /// </summary>
        private static readonly JsonSerializerOptions options = new()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            PropertyNameCaseInsensitive = true,
        };

        public string Serialize()
        {
            return JsonSerializer.Serialize(this, options);
        }

        public static DragData? Deserialize(string v)
        {
            return JsonSerializer.Deserialize<DragData>(v, options);
        }
    }
}
