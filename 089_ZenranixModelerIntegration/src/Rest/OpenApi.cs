/*
 * Builds an OpenAPI document for a published REST service. It fills in info, a single server URL,
 * tags per resource and paths, and adds components holding schemas for the mappings the resources
 * use. When basic authentication applies, it also adds a security scheme, an unauthorized response
 * and a document-wide requirement. The schema collection is filled before the paths are built,
 * because the path builder receives it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.OpenApi;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;
using Microsoft.OpenApi.Models;
using SecuritySchemeType = Microsoft.OpenApi.Models.SecuritySchemeType;

namespace Zenranix.Modeler.Integration.Rest
{
	[Service]
	public class OpenApiBuilder : IOpenApiBuilder
	{
		public OpenApiDocument Build(PublishedRestService service)
		{
			// Creating the components also registers every mapping schema, which is why this runs
			// before Paths below uses components.SchemaCollection.
			var components = OpenApiComponentCollection.Create(service);
			return new OpenApiDocument
			{
				Info = Info(service),
				Servers = Servers(service),
				Paths = OpenApiPathsBuilder.Paths(service, components.SchemaCollection),
				Components = components.Components,
				Tags = Tags(service),
				SecurityRequirements = SecurityRequirements(service).ToList()
			};
		}

		private static OpenApiInfo Info(PublishedRestService service)
		{
			return new OpenApiInfo
			{
				Title = service.ServiceName,
				Version = service.Version,
				Description = service.Documentation.NullWhenEmpty()
			};
		}

		private static List<OpenApiServer> Servers(PublishedRestService service)
		{
			return new List<OpenApiServer>
			{
				new OpenApiServer
				{
					// Trailing slashes are trimmed. Example: path "rest/orders/v1/" gives
					// "{applicationRootUrl}rest/orders/v1".
					Url = "{applicationRootUrl}" + service.Path.TrimEnd('/')
				}
			};
		}

		private static List<OpenApiTag> Tags(PublishedRestService service)
		{
			return service.Resources.Select(r => OpenApiPathsBuilder.Tag(r)).ToList();
		}

		/// <summary>
		/// Yields one requirement when BasicSecurityEnabled is set and nothing otherwise. Its
		/// reference id "basicAuth" matches the key used in SecuritySchemes.
		/// </summary>
		private static IEnumerable<OpenApiSecurityRequirement> SecurityRequirements(
			PublishedRestService service)
		{
			if (service.BasicSecurityEnabled)
			{
				var securityScheme = new OpenApiSecurityScheme
				{
					Reference = new OpenApiReference
					{
						Type = ReferenceType.SecurityScheme,
						Id = "basicAuth"
					}
				};
				yield return new OpenApiSecurityRequirement
				{
					{securityScheme, new List<string>()}
				};
			}
		}
	}

	internal class OpenApiComponentCollection
	{
		private readonly bool basicSecurityEnabled;
		public SchemaCollection<OpenApiSchema> SchemaCollection { get; }

		internal OpenApiComponentCollection(bool basicSecurityEnabled)
		{
			this.basicSecurityEnabled = basicSecurityEnabled;
			SchemaCollection = new SchemaCollection<OpenApiSchema>();
		}

		public static OpenApiComponentCollection Create(PublishedRestService service)
		{
			// Basic security counts only when the project security level is not CheckNothing and
			// the service lists Basic among its authentication types.
			var collection = new OpenApiComponentCollection(
				service.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing && service.AuthenticationTypes.Contains(RestAuthenticationType.Basic));
			collection.CreateSchemas(service);
			return collection;
		}

		public OpenApiComponents Components
		{
			get
			{
				return new OpenApiComponents
				{
					Schemas = SchemaCollection.OpenApiSchemas,
					Parameters = null,
					Responses = Responses,
					RequestBodies = null,
					Examples = null,
					SecuritySchemes = SecuritySchemes,
					Links = null,
					Callbacks = null,
					Extensions = null
				};
			}
		}

		private void CreateSchemas(PublishedRestService service)
		{
			// Distinct keeps a mapping shared by several resources from being added twice. Export
			// mappings are registered before import mappings.
			var exportMappings = service.Resources
				.SelectMany(r => r.ExportMappings())
				.Distinct();

			var importMappings = service.Resources
				.SelectMany(r => r.ImportMappings())
				.Distinct();

			foreach (var mapping in exportMappings)
			{
				var schema = OpenApiSchemaBuilder.MappingSchema(mapping);
				SchemaCollection.Add(mapping, schema);
			}

			foreach (var mapping in importMappings)
			{
				var schema = OpenApiSchemaBuilder.MappingSchema(mapping);
				SchemaCollection.Add(mapping, schema);
			}
		}

		/// <summary>
		/// Null when basic security is off, so the document then has no security schemes.
		/// </summary>
		private IDictionary<string, OpenApiSecurityScheme>? SecuritySchemes
		{
			get
			{
				return basicSecurityEnabled
					? new Dictionary<string, OpenApiSecurityScheme>
					{
						{
							"basicAuth", new OpenApiSecurityScheme
							{
								Type = SecuritySchemeType.Http,
								Scheme = "basic"
							}
						}
					}
					: null;
			}
		}

		private IDictionary<string, OpenApiResponse>? Responses
		{
			get
			{
				// The "UnauthorizedError" response, which has a WWW-Authenticate string header, is
				// included only together with the basic scheme.
				return basicSecurityEnabled
					? new Dictionary<string, OpenApiResponse> {{"UnauthorizedError", AuthenticationMissingResponse}}
					: null;
			}
		}

		private static OpenApiResponse AuthenticationMissingResponse
		{
			get
			{
				return new OpenApiResponse
				{
					Description = "Authentication information is missing or invalid",
					Headers = new Dictionary<string, OpenApiHeader>
					{
						{
							"WWW-Authenticate", new OpenApiHeader
							{
								Schema = new OpenApiSchema
								{
									Type = "string"
								}
							}
						}
					}
				};
			}
		}
	}
}
