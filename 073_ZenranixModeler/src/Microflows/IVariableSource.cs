/*
 * Source of a variable with a settable name and a read-only data type.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface IVariableSource
	{
		string VariableName { get; set; }
		DataType VariableDataType { get; }
	}
}
