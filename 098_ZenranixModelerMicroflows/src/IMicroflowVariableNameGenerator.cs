/*
 * Generates variable names for a microflow, optionally based on a data type and a name suggestion
 * that defaults to the empty string. A third variant takes a configured name.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows {
    public interface IMicroflowVariableNameGenerator {
        string GenerateVariableName(MicroflowBase microflow, DataType variableDataType, string nameSuggestion = "");

        string GenerateVariableName(MicroflowBase microflow, string nameSuggestion = "");

        string GenerateVariableNameOrUseConfiguredName(MicroflowBase microflow, DataType variableDataType,
            string configuredName);
    }
}
