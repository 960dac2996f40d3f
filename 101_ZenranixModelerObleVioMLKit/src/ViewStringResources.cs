/*
 * Holds the user-facing and log texts for ONNX validation and import. Entries containing {0} are
 * composite format strings that take one argument, such as the model file name.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    public static class ViewStringResources
    {
        public static class OnnxValidationTexts
        {
            public const string UNSUPPORTED_TENSOR_TYPES_WARNING = "Sequence and Map tensor types are currently not supported";
            public const string UNSUPPORTED_FILE_CONTENT_MESSAGE = "ML model file ‘{0}’ wasn’t imported due to a technical issue.";
            public const string IMPORT_ERROR_MESSAGE = "ML model file ‘{0}’ wasn’t imported due to a technical issue."; 
            public const string EXCEPTION_MESSAGE_INVALID_PROTOBUF = "InvalidProtobuf";
            public const string LOGGER_ERROR_MESSAGE = "Error while parsing ONNX file: {0}";
            /// <summary>
            /// These prefixes mark whether a message concerns the input model or the output model.
            /// </summary>
            public const string MESSAGE_BEGINNING_INPUT = "Input model: ";
            public const string MESSAGE_BEGINNING_OUTPUT = "Output model: ";
        }
    }
}
