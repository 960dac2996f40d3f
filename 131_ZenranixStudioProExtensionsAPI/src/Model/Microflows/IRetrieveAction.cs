/*
 * Microflow action that retrieves data from its retrieve source into the variable named
 * OutputVariableName.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;

[CodeGeneration(ExcludeInherited = true)]
public interface IRetrieveAction : IMicroflowAction, IElement, IStructure
{
    IRetrieveSource RetrieveSource { get; set; }
    string OutputVariableName { get; set; }
}
