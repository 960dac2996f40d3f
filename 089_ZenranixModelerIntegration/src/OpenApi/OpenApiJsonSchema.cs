namespace Zenranix.Modeler.Integration.OpenApi;

/// <summary>
/// A schema in a Swagger (OpenAPI 2) document: either an inline <see cref="Schema"/> or a
/// generated JSON schema (<see cref="NewtonsoftJsonSchema"/>); JsonSchemaConverter writes and
/// reads both.
/// </summary>
public abstract class OpenApiJsonSchema
{
}
