/*
 * One response: its description, an optional schema passed through JsonSchemaConverter, and its
 * headers.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Response : ResponseOrReference
{
	public string Description { get; set; }

	[JsonConverter(typeof(JsonSchemaConverter))]
	public OpenApiJsonSchema Schema { get; set; }

	public Headers Headers { get; set; }
}
