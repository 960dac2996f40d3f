/*
 * Action that rolls back the object held in RollbackVariableName, and can also refresh it in the
 * client.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IRollbackAction : IMicroflowAction, IElement, IStructure
{
    string RollbackVariableName { get; set; }
    bool RefreshInClient { get; set; }
}
