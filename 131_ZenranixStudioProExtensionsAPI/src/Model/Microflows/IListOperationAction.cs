/*
 * Microflow action that runs one list operation and stores its result under OutputVariableName.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IListOperationAction : IMicroflowAction, IElement, IStructure
{
    IListOperation Operation { get; set; }
    string OutputVariableName { get; set; }
}
