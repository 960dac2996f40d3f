/*
 * Names the metadata keys kept for an imported ONNX file: file name, domain, producer, size, and
 * the schema, opset and model versions. It also holds the text used for an undefined value.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper
{
    public static class ONNXMLMapperConstants
    {
        public const string METADATA_FILE_NAME = "FileName";
        public const string METADATA_DOMAIN = "Domain";
        public const string METADATA_PRODUCER_NAME = "ProducerName";
        public const string METADATA_FILE_SIZE = "FileSize";
        public const string METADATA_SCHEMA_VERSION = "SchemaVersion";
        public const string METADATA_OPSET_VERSION = "OpsetVersion";
        public const string METADATA_MODEL_VERSION = "ModelVersion";
        public const string UNDEFINED = "undefined";
    }
}
