/*
 * Wraps a JSchema so it can stand where an OpenApiJsonSchema is expected.
 */
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.OpenApi;

public class NewtonsoftJsonSchema : OpenApiJsonSchema
{
	public JSchema JSchema { get; set; }
}
