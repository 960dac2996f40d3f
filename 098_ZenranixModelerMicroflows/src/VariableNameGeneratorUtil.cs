/*
 * Default variable name: with suggestion "new", an object of entity Customer gives "newCustomer"
 * and a list gives "newCustomerList"; other types get the suggestion, or "Variable" when it is
 * empty.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public static class VariableNameGeneratorUtil
	{
		public static string GetDefaultVariableName(DataType dataType, string nameSuggestion = "")
		{
			if (dataType.IsObject)
				return $"{nameSuggestion}{dataType.EntityId.Name}";
			else if (dataType.IsList)
				return $"{nameSuggestion}{dataType.EntityId.Name}List";
			else
				return string.IsNullOrEmpty(nameSuggestion) ? "Variable" : nameSuggestion;
		}
	}
}
