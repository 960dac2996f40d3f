/*
 * Builds an OpenApiDocument for a published OData service, with an optional server URL.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IOpenApiBuilder
	{
		OpenApiDocument Build(PublishedODataService service, Option<string> serverUrl);
	}
}
