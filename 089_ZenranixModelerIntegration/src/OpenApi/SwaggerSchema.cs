/*
 * The root of a Swagger 2.0 document, whose version string is fixed. Schemes, Paths and Tags are
 * get-only and start empty, ready to be filled in place. Info, Host, BasePath, Definitions,
 * Responses and both security members stay null until they are set.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.OpenApi;

public class SwaggerSchema
{
	[UsedImplicitly]
	public string Swagger => "2.0";

	public Info Info { get; set; }

	public string Host { get; set; }

	public string BasePath { get; set; }

	public List<string> Schemes { get; } = new List<string>();

	public IDictionary<string, JSchema> Definitions { get; set; }

	public ResponsesDefinitions Responses { get; set; }

	public Paths Paths { get; } = new Paths();

	public List<Tag> Tags { get; } = new List<Tag>();

	public SecurityDefinitions SecurityDefinitions { get; set; }

	public List<SecurityRequirement> Security { get; set; }
}
