/*
 * Displacement direction: none, horizontal, vertical or Both axes.
 */
namespace Zenranix.Modeler.Microflows.Expansion {
    public enum Displacement {
        None,
        Horizontally,
        Vertically,
        Both
    }
}
