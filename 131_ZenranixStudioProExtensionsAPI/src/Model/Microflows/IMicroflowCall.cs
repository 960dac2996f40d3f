/*
 * Target of a microflow call: the called microflow, named by qualified name, and an ordered list
 * of argument mappings that is read through GetParameterMappings.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;

[CodeGeneration(ExcludeProperties = [
	"queueSettings"
])]
public interface IMicroflowCall : IElement, IStructure
{
    IQualifiedName<IMicroflow> Microflow { get; set; }
    IReadOnlyList<IMicroflowCallParameterMapping> GetParameterMappings();
    void AddParameterMapping(IMicroflowCallParameterMapping parameterMapping);
    void RemoveParameterMapping(IMicroflowCallParameterMapping parameterMapping);
    /// <summary>
    /// Places the mapping at index in the ordered list, whereas AddParameterMapping takes no
    /// position.
    /// </summary>
    void InsertParameterMapping(int index, IMicroflowCallParameterMapping parameterMapping);
}
