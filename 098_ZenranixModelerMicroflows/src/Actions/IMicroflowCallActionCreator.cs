/*
 * Builds a MicroflowCallAction inside the given activity for the given Microflow.
 */
namespace Zenranix.Modeler.Microflows.Actions;
public interface IMicroflowCallActionCreator {
    MicroflowCallAction CreateAction(ActionActivity container, Microflow microflow);
}
