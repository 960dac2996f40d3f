/*
 * Selects a JSON schema dialect; Draft7 is value 0 and the default.
 */
namespace Zenranix.Modeler.Integration.JsonSchema
{
	public enum JsonSchemaVersion
	{
		Draft7,
		OpenApi2
	}
}
