using System.Linq;
using Microsoft.OpenApi.Models;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// The OpenAPI description of a published OData service that ODataContractGenerator serializes:
    /// the service's name, version and description, the server it runs on, a path group per entity
    /// set (ResourceSchema), the components those paths refer to (OpenApiComponentsBuilder) and
    /// the service's security (OpenApiSecurityBuilder). Written from its callers.
    /// </summary>
    [Service]
    internal class ODataOpenApiBuilder : IOpenApiBuilder
    {
        public OpenApiDocument Build(PublishedODataService service, Option<string> serverUrl)
        {
            var document = new OpenApiDocument
            {
                Info = new OpenApiInfo
                {
                    Title = string.IsNullOrEmpty(service.ServiceName) ? service.Name : service.ServiceName,
                    Version = service.Version,
                    Description = service.Description.NullWhenEmpty()
                },
                Paths = new OpenApiPaths(),
                Components = OpenApiComponentsBuilder.Components(service),
                Tags = service.EntitySets.Select(entitySet => entitySet.Tag()).ToList(),
                SecurityRequirements = service.SecurityRequirements().ToList()
            };

            if (serverUrl.HasValue)
            {
                document.Servers.Add(new OpenApiServer { Url = serverUrl.Value });
            }

            foreach (var entitySet in service.EntitySets)
            {
                foreach (var (path, pathItem) in entitySet.PathItems())
                {
                    document.Paths[path] = pathItem;
                }
            }

            foreach (var securityScheme in service.SecuritySchemes())
            {
                document.Components.SecuritySchemes[securityScheme.Key] = securityScheme.Value;
            }

            return document;
        }
    }
}
