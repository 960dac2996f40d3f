/*
 * Declares a check of an ONNX file's versions that returns a boolean and passes a message back
 * through an out parameter.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation
{
    public interface IOnnxVersionValidator
    {
        bool ValidateVersions(
            string sourceOnnxFilePath,
            MLKitModelFileImportedEvent importedEvent,
            out string message);
    }
}
