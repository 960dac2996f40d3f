/*
 * Assembles a Swagger 2.0 document for a published REST service. Definitions first turns each
 * export and import mapping used by the resources into a JSON schema. That same collection is then
 * handed to every resource when it generates its paths, so the operations and the definitions
 * section share one set. When basic security is enabled, the document also gets a basic scheme, a
 * document-wide requirement on it and a shared unauthorized response.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.OpenApi;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Builds the Swagger 2.0 document of a published REST service (serialized by OpenApiV2Serializer):
	/// the same content as the OpenAPI 3 builder in Rest/OpenApi.cs, on the OpenApi/ document classes.
	/// </summary>
	internal static class OpenApiGenerator
	{
		public static SwaggerSchema Generate(PublishedRestService service)
		{
			var basicSecurityEnabled = service.BasicSecurityEnabled;
			var definitions = Definitions(service);

			// The base path has its slashes trimmed and one leading slash added: api/v1/ becomes
			// /api/v1, and an empty path becomes /.
			var schema = new SwaggerSchema
			{
				Info = service.GenerateInfo(),
				BasePath = "/" + service.Path.Trim('/'),
				Definitions = definitions.OpenApiSchemas
			};

			foreach (var resource in service.Resources)
			{
				schema.Tags.Add(resource.GenerateTag());
				foreach (var path in resource.GeneratePaths(definitions, basicSecurityEnabled))
				{
					// Paths are keyed by path, so a later resource producing an existing key
					// replaces the earlier entry.
					schema.Paths[path.Key] = path.Value;
				}
			}

			if (basicSecurityEnabled)
			{
				schema.SecurityDefinitions = new SecurityDefinitions
				{
					{ SecurityDefinitions.BASIC, new SecurityScheme { SecuritySchemeType = SecuritySchemeType.Basic } }
				};
				// The requirement uses an empty scope list, since Swagger 2.0 defines scopes only
				// for OAuth2.
				schema.Security = new List<SecurityRequirement>
				{
					new SecurityRequirement { { SecurityDefinitions.BASIC, new List<string>() } }
				};
				schema.Responses = new ResponsesDefinitions
				{
					{
						ResponsesDefinitions.UNAUTHORIZED_ERROR, new Response
						{
							Description = "Authentication information is missing or invalid",
							Headers = new Headers { { Headers.WWW_AUTHENTICATE, new Header { HeaderType = HeaderType.String } } }
						}
					}
				};
			}

			return schema;
		}

		/// <summary>
		/// One schema per mapping; a mapping used by several operations gets one entry.
		/// </summary>
		private static SchemaCollection<JSchema> Definitions(PublishedRestService service)
		{
			var definitions = new SchemaCollection<JSchema>();
			foreach (var mapping in service.Resources.SelectMany(r => r.ExportMappings()).Distinct())
			{
				// The cast throws if a mapping is not a MappingDocument.
				definitions.Add(mapping, ((MappingDocument)mapping).GenerateJSchema(JsonSchemaVersion.OpenApi2));
			}

			foreach (var mapping in service.Resources.SelectMany(r => r.ImportMappings()).Distinct())
			{
				definitions.Add(mapping, ((MappingDocument)mapping).GenerateJSchema(JsonSchemaVersion.OpenApi2));
			}

			return definitions;
		}
	}
}
