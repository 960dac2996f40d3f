/*
 * Returns a Displacement; the SequenceFlow argument is optional and defaults to null.
 */
namespace Zenranix.Modeler.Microflows.Expansion {
    public interface IDisplacementStrategy {
        Displacement GetDisplacement(SequenceFlow? flow = null);
    }
}
