/*
 * Wraps a JSON schema format string such as date-time or int64; each static property returns a new
 * value, and ToString yields the raw string.
 */
namespace Zenranix.Modeler.Integration.JsonSchema
{
    public struct JSchemaFormat
    {
        public string Format { get; }

        public JSchemaFormat(string format) => Format = format;

        public override string ToString() => Format;

        public static JSchemaFormat Binary => new JSchemaFormat("binary");

        public static JSchemaFormat DateTime => new JSchemaFormat("date-time");

        public static JSchemaFormat Int32 => new JSchemaFormat("int32");

        public static JSchemaFormat Int64 => new JSchemaFormat("int64");
    }
}
