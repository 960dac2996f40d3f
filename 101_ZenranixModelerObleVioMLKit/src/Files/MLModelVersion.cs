/*
 * Holds an ONNX model's IR version and a dictionary of opset versions keyed by domain. The
 * dictionary starts with the empty default domain and ai.onnx, both set to null until a reader
 * fills them.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MLKit.Files
{
    public class MLModelVersion
    {
        private const string OPSET_KEY__ONNX_DEFAULT_DOMAIN = "";
        private const string OPSET_KEY__AI_ONNX = "ai.onnx";

        public long IrVersion { get; }

        public MLModelVersion(long irVersion)
        {
            IrVersion = irVersion;
            Opsets = new Dictionary<string, long?>
            {
                { OPSET_KEY__ONNX_DEFAULT_DOMAIN, null },
                { OPSET_KEY__AI_ONNX, null },
            };
        }

        public Dictionary<string, long?> Opsets { get; }

        /// <summary>
        /// Both properties index the dictionary directly, so they throw if a seeded key has been
        /// removed.
        /// </summary>
        public long? OnnxVersionDefaultDomain => Opsets[OPSET_KEY__ONNX_DEFAULT_DOMAIN];

        public long? AIOnnxVersion => Opsets[OPSET_KEY__AI_ONNX];
    }
}
