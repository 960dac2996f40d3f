/*
 * Holds a snapshot of imported business event service documents, each paired with a
 * DefinitionModel built once in the constructor, and looks them up by API or by qualified document
 * name. Documents added after construction are not found.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

internal class EventsCache : IEventsCache
{
    public EventsCache(IModel model, IModelGenerator modelGenerator)
    {
        this.model = model;
        this.Services =[.. from s in modelGenerator
                          .GetAllServiceDocuments(model.Root)
                          where s.IsImportFlow()
                          select (s, new DefinitionModel(s))];            
    }
    
    readonly IModel model;
    
    private IReadOnlyList<(IBusinessEventService, DefinitionModel)>
        Services
    { get; }

    public (IBusinessEventService, DefinitionModel)? FindService(IApi api)
    {
        var found = this.Services.FirstOrDefault(service =>
        {
            // Only services whose source API is a catalog API can match. When the API has an Id,
            // the endpoint id alone decides; otherwise name, version and application id must all
            // match. For example, an API with an empty Id, Name "Orders" and version "1.0" matches
            // only a service with those values and the same application id.
            if (service.Item1.SourceApi is not ICatalogApi serviceSourceApi) return false;
            var version = serviceSourceApi.Version;
            var applicationUuid = serviceSourceApi.ApplicationId;
            var endpointUuid = serviceSourceApi.EndpointId;

            if (!string.IsNullOrEmpty(api.Id)) return endpointUuid == api.Id;

            return service.Item2.ServiceName == api.Name &&
                   version == api.Version &&
                   applicationUuid == api.ApplicationUuid();
        });
        // FirstOrDefault on a value tuple yields (null, null) when nothing matches, so this check
        // turns that into a null result.
        if (found is { Item1: not null } or { Item2: not null })
        {
            return found;
        }

        return null;
    }

    public (IBusinessEventService, DefinitionModel)? FindService(string qualifiedServiceDocumentName)
    {
        var serviceName = this.model.ToQualifiedName<IBusinessEventService>(qualifiedServiceDocumentName);
        var service = this.Services.FirstOrDefault(d => d.Item1.QualifiedName.Equals(serviceName));
        if (service is { Item1: not null } or { Item2: not null })
        {
            return service;
        }

        return null;
    }
}
