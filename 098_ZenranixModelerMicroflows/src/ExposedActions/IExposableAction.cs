/*
 * Says whether an action is exposed as a microflow action, and holds its optional, settable info.
 */
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.Microflows.ExposedActions;

public interface IExposableAction
{
    bool IsExposedAsMicroflowAction { get; }
    MicroflowActionInfo? MicroflowActionInfo { get; set; }
}
