/*
 * Lists the tensor types handled: integer tensors of four widths, float tensors of two widths,
 * string, boolean, and an unknown fallback.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    public enum TensorType
    {
        Integer8Tensor = 0,
        Integer16Tensor = 1,
        Integer32Tensor = 2,
        Integer64Tensor = 3,
        Float32Tensor = 4,
        Float64Tensor = 5,
        StringTensor = 6,
        BooleanTensor = 7,
        UnknownTensor = 8,
    }
}
