/*
 * Three item change kinds, Set, Add and Remove, implicitly numbered 0, 1 and 2.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum ChangeActionItemType {
        Set,
        Add,
        Remove
    }
}
