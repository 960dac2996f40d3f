/*
 * A security scheme carrying only its type, written under the JSON key "type".
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.OpenApi;

public class SecurityScheme
{
	[JsonProperty("type")]
	public SecuritySchemeType SecuritySchemeType { get; set; }
}
