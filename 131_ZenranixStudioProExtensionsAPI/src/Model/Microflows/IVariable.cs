/*
 * The name and data type of a variable in scope, as returned by CalculateScopeVariables.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

public interface IVariable
{
	string Name { get; }
	DataType DataType { get; }
}
