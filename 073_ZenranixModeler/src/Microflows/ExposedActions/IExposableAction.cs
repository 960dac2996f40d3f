/*
 * A read-only exposure flag plus a settable MicroflowActionInfo for an action.
 */
namespace Zenranix.Modeler.Microflows.ExposedActions
{
    using Zenranix.Modeler.CodeActions;

    public interface IExposableAction
    {
        bool IsExposedAsMicroflowAction { get; }
        MicroflowActionInfo MicroflowActionInfo { get; set; }
    }
}
