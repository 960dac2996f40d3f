using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Deployment;

internal partial class MicroflowsModelGenerator
{
	/// <summary>
	/// Writes one microflow of microflows.json: its qualified name, then the associations it
	/// follows from its parameters.
	/// </summary>
	private static void WriteParameterUsage(MicroflowParameterUsage usage, JsonWriter writer)
	{
		writer.WritePropertyName(usage.Microflow.Identifier.FullName);
		writer.WriteStartArray();
		foreach (var directedAssociation in usage.FollowedAssociations)
		{
			WriteDirectedAssociation(writer, directedAssociation);
		}
		writer.WriteEndArray();
	}
}
