/*
 * Each call writes a property name and returns a writer for its value over the same JsonWriter.
 */
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Json
{
    internal class ObjectAsJsonWriter : IJsObjectWriter
    {
        private readonly JsonWriter writer;

        public ObjectAsJsonWriter(JsonWriter writer)
        {
            this.writer = writer;
        }

        public IJsWriter Property(string name)
        {
            this.writer.WritePropertyName(name);
            return new JsAsJsonWriter(this.writer);
        }

        /// <summary>
        /// The shared writer is returned, so the caller must write one value next to keep the JSON
        /// valid.
        /// </summary>
        public JsonWriter JsonProperty(string name)
        {
            writer.WritePropertyName(name);
            return this.writer;
        }
    }
}
