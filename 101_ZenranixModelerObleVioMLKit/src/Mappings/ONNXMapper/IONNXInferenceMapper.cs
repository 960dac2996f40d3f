/*
 * Declares filling a concrete mapping document from the ONNX model at the given path.
 */
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper
{
    public interface IONNXInferenceMapper
    {
        void PopulateModelFromOnnx(
            MLMappingDocument mlMappingDocument,
            string mlModelFilePath);
    }
}
