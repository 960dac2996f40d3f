/*
 * Reads an ONNX model file and reports its IR version and the opset versions it imports.
 * GetVersions parses the file into a ModelProto, creates an MLModelVersion with the IR version,
 * and then fills its preset opset keys from the opset imports. The domain step runs second, so it
 * can override an entry set by the first.
 */
using System.Linq;
using Zenranix.Modeler.Utility;
using Onnx;

namespace Zenranix.Modeler.ObleVio.MLKit.Files
{
    public interface IMLModelReader
    {
        MLModelVersion GetVersions(string mlModelPath);
    }

    [Service]
    public class MLModelReader : IMLModelReader
    {
        public MLModelVersion GetVersions(string mlModelPath)
        {
            var model = ModelProto.Parser.ParseFromFile(mlModelPath);
            var mlModelVersion = new MLModelVersion(model.IrVersion);
            PopulateForRecognisedOpsetKeys(model, mlModelVersion);
            PopulateForModelDomain(model, mlModelVersion);
            return mlModelVersion;
        }

        private static void PopulateForModelDomain(ModelProto model, MLModelVersion mlModelVersion)
        {
            if (mlModelVersion.Opsets.ContainsKey(model.Domain))
            {
                // When the model's own domain matches a preset key, that key takes the version of
                // the empty-domain import, or null if there is none. For example, domain ai.onnx
                // with imports {"": 13} gives ai.onnx = 13.
                mlModelVersion.Opsets[model.Domain] = model.OpsetImport
                    .FirstOrDefault(o => string.IsNullOrEmpty(o.Domain))?.Version;
            }
        }

        private static void PopulateForRecognisedOpsetKeys(ModelProto model, MLModelVersion mlModelVersion)
        {
            // Keys are copied to a list first because the dictionary is written inside the loop.
            // Each key gets the version of the import whose domain equals it exactly, or null.
            foreach (var key in mlModelVersion.Opsets.Keys.ToList())
            {
                mlModelVersion.Opsets[key] = model.OpsetImport.FirstOrDefault(o => o.Domain == key)?.Version;
            }
        }
    }
}
