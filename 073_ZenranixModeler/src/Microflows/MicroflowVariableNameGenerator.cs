/*
 * Generates a unique variable name for a microflow from a data type and an optional name
 * suggestion. Object types prefix the entity name with the suggestion, and list types also append
 * "List". Other types use the suggestion, or "Variable" when it is empty. The candidate is then
 * passed to the microflow's GetUniqueVariableName.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class MicroflowVariableNameGenerator : IMicroflowVariableNameGenerator
    {
        public string GenerateVariableName(IMicroflowBase microflow, Zenranix.Modeler.Common.DataType variableDataType, string nameSuggestion = "")
        {
            string generatedName;

            if (variableDataType.IsObject)
            {
                generatedName = nameSuggestion + variableDataType.EntityId.Name;
            }
            else if (variableDataType.IsList)
            {
                // For example, a suggestion of "New" and a list of Customer entities gives
                // "NewCustomerList".
                generatedName = nameSuggestion + variableDataType.EntityId.Name + "List";
            }
            else
            {
                generatedName = string.IsNullOrEmpty(nameSuggestion) ? "Variable" : nameSuggestion;
            }

            return microflow.GetUniqueVariableName(generatedName, false);
        }

        public string GenerateVariableName(IMicroflowBase microflow, string nameSuggestion = "")
        {
            // Passing Unknown skips the entity branches, so the result is the suggestion or
            // "Variable".
            return GenerateVariableName(microflow, DataType.Unknown, nameSuggestion);
        }
    }
}
