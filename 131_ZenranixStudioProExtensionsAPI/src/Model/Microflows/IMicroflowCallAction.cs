/*
 * Microflow action that wraps an IMicroflowCall, with an optional output variable for the called
 * microflow's result.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

public interface IMicroflowCallAction : IMicroflowAction, IElement, IStructure
{
    IMicroflowCall MicroflowCall { get; set; }
    bool UseReturnVariable { get; set; }
    string OutputVariableName { get; set; }
}
