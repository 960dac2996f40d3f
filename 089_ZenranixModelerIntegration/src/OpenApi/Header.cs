/*
 * A header whose only serialized field is its type, written under the JSON key "type".
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Header
{
	[JsonProperty("type")]
	public HeaderType HeaderType { get; set; }
}
