using Newtonsoft.Json;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Name-and-value writes on a JSON (or BSON) writer.
    /// </summary>
    public static class JsonWriterUtil
    {
        /// <summary>
        /// Writes "name": value; the value is written as JsonWriter.WriteValue writes it (null as
        /// null).
        /// </summary>
        public static void WriteProperty(this JsonWriter writer, string name, object value)
        {
            writer.WritePropertyName(name);
            writer.WriteValue(value);
        }

        /// <summary>
        /// Writes "name": true when the value is true, nothing when it is false.
        /// </summary>
        public static void WritePropertyIfTrue(this JsonWriter writer, string name, bool value)
        {
            if (value)
            {
                WriteProperty(writer, name, true);
            }
        }

        /// <summary>
        /// Writes "name": value only when the value has text, so an object has no empty property.
        /// </summary>
        public static void WritePropertyIfNotEmpty(this JsonWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                WriteProperty(writer, name, value);
            }
        }

        /// <summary>
        /// Writes "name": { and leaves the object open.
        /// </summary>
        public static void WriteStartObjectProperty(this JsonWriter writer, string name)
        {
            writer.WritePropertyName(name);
            writer.WriteStartObject();
        }

        /// <summary>
        /// Writes "name": [ and leaves the array open.
        /// </summary>
        public static void WriteStartArrayProperty(this JsonWriter writer, string name)
        {
            writer.WritePropertyName(name);
            writer.WriteStartArray();
        }
    }
}
