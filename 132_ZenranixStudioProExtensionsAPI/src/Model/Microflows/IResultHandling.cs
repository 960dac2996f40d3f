/*
 * Describes what happens to an action's result: its data type, an optional import mapping call,
 * and whether it is stored and under which variable name.
 */
using System.ComponentModel;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Integration;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
	[CodeGeneration(ExcludeProperties = new[] { "variableType" })]
	public interface IResultHandling : IElement
	{
		DataType VariableType { get; set; }
		IImportMappingCall? ImportMappingCall{ get; set; }
		[DefaultValue(false)]
		bool StoreInVariable { get; set; }
		string OutputVariableName { get; set; }
	}
}
