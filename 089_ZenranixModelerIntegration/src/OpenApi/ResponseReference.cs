/*
 * Points at a shared response by key; for example, "UnauthorizedError" becomes
 * "#/responses/UnauthorizedError".
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.OpenApi;

public class ResponseReference : ResponseOrReference
{
	[JsonProperty("$ref")]
	public string Ref { get; set; }

	public ResponseReference(string responseKey)
	{
		Ref = "#/responses/" + responseKey;
	}
}
