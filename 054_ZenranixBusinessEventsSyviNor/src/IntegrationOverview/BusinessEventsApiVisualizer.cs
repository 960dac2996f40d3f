/*
 * Connects business event services to the integration overview panel. It lists the import-flow
 * services already in the app, and it renders catalog search results and loaded AsyncAPI contracts
 * as APIs with an Events group. It also supplies context menus and drag objects. Local services
 * are described through a DefinitionModel built from the service document. Search results use the
 * catalog API's own event list and are matched to a local service through the EventsCache from
 * CreateCache. Each event element stores a JSON Context string naming the entities that implement
 * it, and GetContextMenu later reads that string back to offer navigation items.
 */
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;
using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using System.Net.Http;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.BusinessEvents.SyviNor;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using YamlDotNet.Core.Tokens;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using IApi = Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec.IApi;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview
{
    /// <summary>
    /// Exported through MEF as an ApiVisualizerExtension, so the host can discover this class and
    /// build it through the constructor marked ImportingConstructor.
    /// </summary>
    [Export(typeof(ApiVisualizerExtension))]
    internal class BusinessEventsApiVisualizer: ApiVisualizerExtension
    {
        /// <summary>
        /// Payload attached to elements with WithContext and read back in GetContextMenu. Each
        /// entity name becomes a "Go to entity" item, and a non-null service name becomes one extra
        /// "Go to" item.
        /// </summary>
        private record Context(
            string[] EntityFullNames,
            string? BusinessEventServiceFullName)
        {
        }

        /// <summary>
        /// Serves as this extension's Id and is also handed to HtmlHelper, so FullUrl and the
        /// helper's image tags both resolve images under the same extension key.
        /// </summary>
        private const string ID = "business-events";

        /// <summary>
        /// These file names are the keys registered in StaticImages, and FullUrl turns them into
        /// image URLs. Renaming one here without changing StaticImages would leave icons
        /// unresolved.
        /// </summary>
        private const string BUSINESS_EVENT_SERVICE = "business-event-service.png";
        private const string BUSINESS_EVENT = "business-event.png";
        private const string ATTRIBUTE = "attribute.png";
        private const string FOLDER = "folder.png";

        /// <summary>
        /// Host services are injected once by the importing constructor and used by the navigation,
        /// building and drag methods below.
        /// </summary>
        private IDocumentViewService _documentViewService;
        private IDragDataHelper _dragDataHelper;
        private IIntegrationOverviewService _integrationOverviewService;
        private IModelGenerator _modelGenerator;
        private IReader _reader;
        private IThemeService _themeService;

        /// <summary>
        /// Created once in the constructor and reused for every attribute image tag.
        /// </summary>
        private readonly HtmlHelper htmlHelper;
        /// <summary>
        /// Shared by CreateContextString and GetContextMenu. Null properties are dropped on write
        /// and names match case-insensitively on read, so a Context round-trips and an omitted
        /// service name comes back as null.
        /// </summary>
        private readonly JsonSerializerOptions options;

        
        [ImportingConstructor]
        public BusinessEventsApiVisualizer(
            IDocumentViewService documentViewService, 
            IDragDataHelper dragDataHelper, 
            IIntegrationOverviewService integrationOverviewService,
            IModelGenerator modelGenerator,
            IReader reader,
            IThemeService themeService
            )
        {
            _documentViewService = documentViewService;
            _dragDataHelper = dragDataHelper;
            _integrationOverviewService = integrationOverviewService;
            _modelGenerator = modelGenerator;
            _reader = reader;
            _themeService = themeService;

            htmlHelper = new HtmlHelper(_integrationOverviewService, ID);
            options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                PropertyNameCaseInsensitive = true
            };
        }

        public override string Id => ID;

        public override string HandlesType => "Business Events";

        /// <summary>
        /// Returns null when no app is open. Callers cast the result with "as", so a null cache
        /// simply means no local service is matched.
        /// </summary>
        public override object? CreateCache()
        {
            if (CurrentApp is null)
            {
                return null;
            }
            return new EventsCache(CurrentApp, _modelGenerator);
        }

        /// <summary>
        /// Only service documents that are import flows count as used in the app. No per-API images
        /// are returned, because all icons come from StaticImages.
        /// </summary>
        public override (IEnumerable<IApi> Apis, IDictionary<string, StudioProImage> Images) UsedInApp()
        {
            if (CurrentApp is null)
            {
                return (Array.Empty<IApi>(), new Dictionary<string, StudioProImage>());
            }
            // The LINQ query is deferred, so the documents are read and turned into APIs only when
            // the caller enumerates the result.
            var usedInApp = _modelGenerator
                .GetAllServiceDocuments(CurrentApp.Root)
                .Where(i => i.IsImportFlow())
                .Select(CreateApi);

            return (usedInApp, new Dictionary<string, StudioProImage>());
        }

        public override Task<(IApi, IDictionary<string, StudioProImage>)> VisualizeSearchResult(Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi api, IApiSearchResultDetails searchResultDetails, HttpClient httpClient, object? cache)
        {
            // A null or foreign cache makes the "as" cast yield null, and the API is then built
            // without used-in-app information. Item1 of the FindService tuple is the matching
            // service document.
            IBusinessEventService? serviceDocument = (cache as IEventsCache)?.FindService(api)?.Item1;

            return Task.FromResult((CreateApi(api, serviceDocument), (IDictionary<string, StudioProImage>)new Dictionary<string, StudioProImage>()));

        }

        public override IEnumerable<IApiElementGroup> VisualizeLoadApiResult(ILoadApiResult loadApiResult)
        {
            // A fresh EventsCache is built here rather than taking one from the caller. The value
            // is null when the result has no Api, no app is open, or no service matches.
            var value = loadApiResult.Api is null ? null : (CreateCache() as EventsCache)?.FindService(loadApiResult.Api);
            var contract = loadApiResult.GetAsyncApiContract();
            if (contract == null)
            {
                return [];
            }
            try
            {
                // Parsing or validation can throw, and any such exception is caught below so the
                // panel shows no groups rather than failing.
                var definitionModel = _reader.ParseContractAndValidate(contract);
                var serviceDocument = value?.Item1;
                // The null-forgiving operator only silences the compiler. When no service matched,
                // null flows on to BuildApiElement, which then finds no operations.
                return CreateGroups(definitionModel, serviceDocument!, loadApiResult.Api);
            }
            catch (Exception)
            {
                return [];
            }
        }

        /// <summary>
        /// A new dictionary is built on every read. It maps the four file-name constants plus two
        /// further images registered under literal names to the current theme's images.
        /// </summary>
        public override IDictionary<string, StudioProImage> StaticImages =>
        new Dictionary<string, StudioProImage>()
        {
            { ATTRIBUTE, _themeService.Attribute  },
            { BUSINESS_EVENT_SERVICE, _themeService.BusinessEventService  },
            { BUSINESS_EVENT, _themeService.BusinessEvent  },
            { FOLDER, _themeService.Folder  },
            { "external-link.png", _themeService.ExternalLink  },
            { "user.png", _themeService.User }
        };

        public override IEnumerable<MenuViewModelBase> GetContextMenu(string context)
        {
            // The method is an iterator, so the yield break produces an empty menu when the
            // context string is empty or no app is open.
            if (String.IsNullOrEmpty(context) || CurrentApp is null)
            {
                yield break;
            }
            var contextObject = JsonSerializer.Deserialize<Context>(context, options)!;

            // The foreach variable is fresh on each iteration, so every menu action captures and
            // navigates to its own entity.
            foreach (var entityFullName in contextObject.EntityFullNames)
            {
                yield return new MenuItemViewModel($"Go to entity ({entityFullName})")
                {
                    Action = () => GoToEntity(entityFullName)
                };
            }
            
            // Only service-level APIs from CreateApi carry a service name. Event elements pass
            // null, so their menus list entities only.
            if (contextObject.BusinessEventServiceFullName is not null)
            {
                yield return new MenuItemViewModel($"Go to {contextObject.BusinessEventServiceFullName}")
                {
                    Action = () => GoToService(contextObject.BusinessEventServiceFullName)
                };
            }
        }

        public override IDraggable? CreateDragObject(
            string dragData,
            Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApiSource apiSource)
        {
            // The helper receives a factory instead of a cache, so an EventsCache is built only if
            // the helper invokes it.
            return CurrentApp is not null 
                ? _dragDataHelper.CreateDragObject(CurrentApp, ()=> CreateCache() as EventsCache, dragData, apiSource)
                : null;
        }
        private void GoToEntity(string entityFullName)
        {
            // The qualified name is resolved against the current app. If the entity no longer
            // exists or no app is open, the click does nothing.
            var entity = CurrentApp?.ToQualifiedName<IEntity>(entityFullName).Resolve();
            if (entity is not null)
            {
                _documentViewService.EditDomainModel(entity);
            }
        }

        private void GoToService(string businessEventServiceFullName)
        {
            // Same pattern as GoToEntity, but it opens the business event service document itself.
            var service = CurrentApp?.ToQualifiedName<IBusinessEventService>(businessEventServiceFullName).Resolve();
            if (service is not null)
            {
                _documentViewService.EditDocument(service);
            }
        }

        private string FullUrl(string fileName)
        {
            return _integrationOverviewService.FullUrl(Id, fileName);
        }

        /// <summary>
        /// Builds the API for a service document in the app. Its context carries no entities and
        /// the service's full name, so its menu offers a jump to the service. Events that can
        /// neither be published nor subscribed are left out.
        /// </summary>
        private IApi CreateApi(IBusinessEventService serviceDocument)
        {
            var definitionModel = new DefinitionModel(serviceDocument);
            return _integrationOverviewService
                .CreateApiBuilder()
                .WithMainIcon(icon =>
                {
                    icon.WithUrl(FullUrl(BUSINESS_EVENT_SERVICE))
                    .WithTooltip("Business event service");
                })
                .WithTitle(definitionModel.ServiceName)
                .AddSubtitlePart("AsyncAPI")
                .WithUsedInApp(serviceDocument.Id, serviceDocument.QualifiedName.FullName, false)
                .WithContext(CreateContextString([], serviceDocument.QualifiedName.FullName))
                .AddGroup(group =>
                {
                    group.WithTitle("Events")
                    .WithIcon(icon =>
                    {
                        icon.WithUrl(FullUrl(FOLDER))
                        .WithTooltip("Events");
                    });
                    foreach (var @event in definitionModel.Events.Where(i => i.CanPublish || i.CanSubscribe))
                    {
                        // A null apiIdentifier is passed here because a local service has no
                        // catalog endpoint.
                        group.AddElement(builder => BuildApiElement(builder, @event, serviceDocument, null));
                    }
                })
            .Build();
        }

        /// <summary>
        /// Builds the API for a catalog search result. The icon comes from the catalog, with the
        /// local image as a fallback, and details come from DetailsHelper. Used-in-app, environment
        /// and version are added only when present, so a result with no local match and no version
        /// gets only the "AsyncAPI" subtitle part plus any environment.
        /// </summary>
        private IApi CreateApi(Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi api, IBusinessEventService? serviceDocument)
        {
            var apiBuilder = _integrationOverviewService.CreateApiBuilder();

            var detailsHelper = new DetailsHelper(htmlHelper);
            var details = detailsHelper.GetDetails(api);

            apiBuilder
                .WithId(api.Id)
                .WithMainIcon(icon =>
                {
                    icon.WithUrl(api.Icon?.AbsoluteUri ?? FullUrl(BUSINESS_EVENT_SERVICE))
                    .WithTooltip("Business event service");
                })
                .WithTitle(api.Name)
                .AddSubtitlePart("AsyncAPI")
                .WithDetails(details)
                .AddGroup(group =>
                {
                    group.WithTitle("Events")
                    .WithIcon(icon =>
                    {
                        icon.WithUrl(FullUrl(FOLDER))
                        .WithTooltip("Events");
                    });
                    foreach (var @event in api.BusinessEvents().Where(i => i.CanPublish || i.CanSubscribe))
                    {
                        group.AddElement(builder => BuildApiElement(builder, api, @event, serviceDocument));
                    }
                });

            if (serviceDocument is not null)
            {
                apiBuilder.WithUsedInApp(serviceDocument.Id, serviceDocument.QualifiedName.FullName, false);
            }
            if (api.Environment is not null)
            {
                apiBuilder.AddSubtitlePart(api.Environment);
            }
            if (api.Version is not null)
            {
                apiBuilder.AddSubtitlePart(api.Version);
            }

            return apiBuilder.Build();
        }

        /// <summary>
        /// Produces the single Events group for a loaded contract. The API's endpoint URI becomes
        /// the element identifier used in drag data, or null when there is no API.
        /// </summary>
        private IEnumerable<IApiElementGroup> CreateGroups(DefinitionModel definitionModel, IBusinessEventService serviceDocument, Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi api)
        {
            var eventBuilder = _integrationOverviewService.CreateApiElementGroupBuilder();
            eventBuilder
                .WithTitle("Events")
                .WithIcon(icon =>
                {
                    icon.WithUrl(FullUrl(FOLDER))
                    .WithTooltip("Events");
                });

            foreach (var @event in definitionModel.Events.Where(i => i.CanPublish || i.CanSubscribe))
            {
                eventBuilder.AddElement(eb => BuildApiElement(eb, @event, serviceDocument, api?.GetEndpointUri()));
            }

            return [eventBuilder.Build()];
        }
        /// <summary>
        /// Describes one event from the definition model. It matches the service's operation
        /// implementations by event name without prefix and keeps only those whose entity still
        /// resolves. With no service document, the operation list is empty and the event shows as
        /// unused.
        /// </summary>
        private void BuildApiElement(IApiElementBuilder builder, EventDefinitionModel @event, IBusinessEventService? serviceDocument, string? apiIdentifier)
        {
            var serviceOperations = serviceDocument?
                .GetOperationImplementations()
                .Where(operation => operation.MessageName == @event.EventNameWithoutPrefix && operation.Entity.Resolve() != null) ?? Array.Empty<IServiceOperation>();

            // Operations are grouped by their Operation value, and only the first entity of each
            // group is kept. For example, implementations (X, A), (X, B) and (Y, C) give {X: A, Y:
            // C}, so the used-in-app text reads "A, C".
            Dictionary<string, string> entities = serviceOperations
                .GroupBy(operation => operation.Operation, operation => operation.Entity.FullName)
                .ToDictionary(grp => grp.Key, grp => grp.First());

            var attributesHtml = _integrationOverviewService.CreateHtmlListBuilder();
            foreach (var attr in @event.AttributeList)
            {
                var image = htmlHelper.Image(ATTRIBUTE, "attribute");
                attributesHtml.AddItem(listItem =>
                {
                    listItem.WithContent($"{image} {attr.Name} ({attr.Type.DisplayName})");
                });
            }

            builder
                .WithTitle(@event.EventNameWithoutPrefix)
                .WithMainIcon(icon =>
                {
                    icon.WithUrl(FullUrl(BUSINESS_EVENT))
                    .WithTooltip("Business event");
                })
                .WithUsedInApp(entities.Count != 0, String.Join(", ", entities.Values))
                .WithContext(CreateContextString(entities.Values.ToArray(), null))
                .WithDetails(attributesHtml.Build());


            // PUB and SUB badges appear only when ShowPubSub allows it, and both share the
            // PubSubDescription tooltip.
            if (@event.ShowPubSub())
            {
                builder
                    .AddCapability(capability =>
                    {
                        capability
                        .WithName("PUB")
                        .WithTooltip(@event.PubSubDescription())
                        .WithActive(@event.CanPublish);
                    })
                .AddCapability(capability =>
                {
                    capability
                    .WithName("SUB")
                    .WithTooltip(@event.PubSubDescription())
                    .WithActive(@event.CanSubscribe);
                });
            }

            // Entities are keyed by operation, so drag data is attached only when at most one
            // operation kind matched. With two or more kinds, the element cannot be dragged.
            if (entities.Count < 2)
            {
                builder.WithDragData(_dragDataHelper.CreateDragDataString(@event, serviceDocument?.QualifiedName, apiIdentifier));
            }
        }

        /// <summary>
        /// Search-result counterpart of the method above. It matches on the event's Name, always
        /// shows PUB and SUB with fixed tooltips, and always attaches drag data built from the
        /// catalog API and event.
        /// </summary>
        private void BuildApiElement(IApiElementBuilder builder, Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi api, BusinessEvent @event, IBusinessEventService? serviceDocument)
        {
            var serviceOperations = serviceDocument?
                .GetOperationImplementations()
                .Where(operation => operation.MessageName == @event.Name && operation?.Entity.Resolve() != null) ?? Array.Empty<IServiceOperation>();

            Dictionary<string, string> entities = serviceOperations
                .GroupBy(operation => operation.Operation, operation => operation.Entity.FullName)
                .ToDictionary(grp => grp.Key, grp => grp.First());
            
            var attributesHtml = _integrationOverviewService.CreateHtmlListBuilder();
            foreach(var attr in @event.Attributes)
            {
                var image = htmlHelper.Image(ATTRIBUTE, "attribute");
                attributesHtml.AddItem(listItem =>
                {
                    listItem.WithContent($"{image} {attr.Name} ({attr.TypeName})");
                });
            }

            builder
                .WithTitle(@event.Name)
                .WithMainIcon(icon =>
                {
                    icon.WithUrl(FullUrl(BUSINESS_EVENT))
                    .WithTooltip("Business event");
                })
                .WithUsedInApp(entities.Count != 0, String.Join(", ", entities.Values))
                .WithContext(CreateContextString(entities.Values.ToArray(),null))
                .WithDetails(attributesHtml.Build())
                .AddCapability(capability =>
                {
                    capability
                    .WithName("PUB")
                    .WithTooltip("Publish")
                    .WithActive(@event.CanPublish);
                })
                .AddCapability(capability =>
                {
                    capability
                    .WithName("SUB")
                    .WithTooltip("Subscribe")
                    .WithActive(@event.CanSubscribe);
                })
                .WithDragData(_dragDataHelper.CreateDragDataString(api, @event, serviceDocument?.QualifiedName));
        }

        /// <summary>
        /// Serializes the navigation context for WithContext. For example, (["M.A"], null) yields
        /// {"EntityFullNames":["M.A"]}, because the options drop the null service name.
        /// </summary>
        private string CreateContextString(string[] entityFullNames, string? businessEventServiceFullName)
        {
            return JsonSerializer.Serialize<Context>(new Context(entityFullNames, businessEventServiceFullName), options);
        }
    }
}
