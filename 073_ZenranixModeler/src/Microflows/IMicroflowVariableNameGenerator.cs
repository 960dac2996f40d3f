/*
 * Generates a variable name for a microflow, optionally from a data type; both overloads take an
 * optional nameSuggestion.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface IMicroflowVariableNameGenerator
	{
		string GenerateVariableName(IMicroflowBase microflow, DataType variableDataType, string nameSuggestion = "");
		string GenerateVariableName(IMicroflowBase microflow, string nameSuggestion = "");
	}
}
