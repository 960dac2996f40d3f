/*
 * List operations Set, Add, Remove and Clear, implicitly numbered 0 through 3 in declaration
 * order.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum ChangeListActionOperation {
        Set,
        Add,
        Remove,
        Clear
    }
}
