/*
 * Produces microflow variable names that do not clash with existing ones. A default name is
 * derived from the data type and an optional suggestion, then made unique by the microflow. A
 * non-empty configured name becomes the suggestion, paired with an unknown type in place of the
 * given one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VariableFinder;
namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class MicroflowVariableNameGenerator : IMicroflowVariableNameGenerator
	{
		public string GenerateVariableName(MicroflowBase microflow, DataType variableDataType, string nameSuggestion = "")
		{
			string defaultVariableName = VariableNameGeneratorUtil.GetDefaultVariableName(variableDataType, nameSuggestion);
			return microflow.GetUniqueVariableName(defaultVariableName, null);
		}

		public string GenerateVariableName(MicroflowBase microflow, string nameSuggestion = "")
		{
			return this.GenerateVariableName(microflow, DataType.Unknown, nameSuggestion);
		}

		public string GenerateVariableNameOrUseConfiguredName(MicroflowBase microflow, DataType variableDataType, string configuredName)
		{
			if (!string.IsNullOrEmpty(configuredName))
			{
				return this.GenerateVariableName(microflow, DataType.Unknown, configuredName);
			}
			return this.GenerateVariableName(microflow, variableDataType, "");
		}
	}
}
