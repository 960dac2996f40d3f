/*
 * Builds a catalog API consumer from a consumed OData service. It passes the source identifier,
 * application id, service name, endpoint id and SetMostRecentVersion in constructor order.
 */
using Zenranix.Modeler.IntegrationOverview.ApiSources;
using Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

public static class ConsumedODataServiceExtensions
{
    public static IApiConsumer ToApiConsumer(this ConsumedODataService service)
    {
        return new CatalogApiConsumer(
            service.ApiSourceIdentifier,
            service.ApplicationId,
            service.ServiceName,
            service.EndpointId,
            service.SetMostRecentVersion);
    }
}
