/*
 * Builds an OpenApiDocument for a published REST service, not an OData one.
 */
using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.Rest
{
	public interface IOpenApiBuilder
	{
		OpenApiDocument Build(PublishedRestService service);
	}
}
