/*
 * Holds three endpoint URIs read from an OpenID configuration; Json.NET fails deserialization if
 * any of them is missing or null.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
	public class OpenIdConfig
	{
		[JsonProperty(Required = Required.Always)]
		public string JwksUri { get; set; }

		[JsonProperty(Required = Required.Always)]
		public string AuthorizationEndpoint { get; set; }

		[JsonProperty(Required = Required.Always)]
		public string TokenEndpoint { get; set; }
	}
}
