/*
 * A parameter declared on a microflow: its name, data type and documentation. Its read-only
 * qualified name is what call parameter mappings use to refer to it.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

[CodeGeneration(ExcludeProperties = [
	"hasVariableNameBeenChanged",
	"variableType",
	"isRequired",
	"defaultValue",
])]
public interface IMicroflowParameterObject : IMicroflowObject, IElement, IStructure, IReferableStructure
{
    DataType Type { get; set; }
    IQualifiedName<IMicroflowParameterObject> QualifiedName { get; }
    string Name { get; set; }
    string Documentation { get; set; }
}
