/*
 * Members shared by microflows and rules, since IMicroflow and IRule both extend this interface:
 * the return data type and the name of the return variable.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI;

[CodeGeneration(ExcludeInherited = true, ExcludeProperties = [
	"objectCollection",
	"flows",
	"markAsUsed",
	"microflowReturnType",
])]
public interface IMicroflowBase : IDocument, IAbstractUnit, IStructure, IReferableStructure, IContextMenuStructure
{
    DataType ReturnType { get; set; }
    string ReturnVariableName { get; set; }
}
