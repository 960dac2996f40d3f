/*
 * A call action whose result can go into a named variable, with a settable switch for using it.
 */
namespace Zenranix.Modeler.Microflows.Actions;
public interface ICallActionWithReturnValue : ICallAction {
    string VariableName { get; set; }
    bool UseReturnVariable { get; set; }

    bool HasReturnVariable { get; }
}
