/*
 * Marks objects that expose a read-only string Name to callers.
 */
namespace Zenranix.Modeler.Utility {
    public interface INamedObject {
        string Name { get; }
    }
}
