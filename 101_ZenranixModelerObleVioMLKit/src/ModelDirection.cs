/*
 * Tells the input side of a model apart from the output side.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    public enum ModelDirection
    {
        Input = 0,
        Output = 1,
    }
}
