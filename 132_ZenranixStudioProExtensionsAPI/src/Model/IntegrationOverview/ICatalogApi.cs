/*
 * Source API from a catalog, identified by endpoint, version, application and environment type,
 * with a view link and a validated flag.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.IntegrationOverview;

public interface ICatalogApi: ISourceApi
{
    string EndpointId { get; set; }
    string Version { get; set; }
    string ApplicationId { get; set; }
    EnvironmentType EnvironmentType { get; set; }
    string ViewInCatalogUrl { get; set; }
    bool Validated { get; set; }
}
