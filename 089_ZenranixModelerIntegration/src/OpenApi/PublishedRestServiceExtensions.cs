/*
 * Builds the OpenAPI Info block of a published REST service from its name, version and
 * documentation, with the documentation passed through NullWhenEmpty.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
    public static class PublishedRestServiceExtensions
    {
        public static Info GenerateInfo(this PublishedRestService service)
        {
            return new Info
            {
                Title = service.ServiceName,
                Description = service.Documentation.NullWhenEmpty(),
                Version = service.Version
            };
        }
    }
}
