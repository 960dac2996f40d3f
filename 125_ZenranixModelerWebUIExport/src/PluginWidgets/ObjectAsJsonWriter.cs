/*
 * Writes object members for the JSON adapter. Each call emits a property name on the shared
 * JsonWriter and returns something to write its value with.
 */
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using System;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets
{
    internal class ObjectAsJsonWriter : IJsObjectWriter
    {
        private readonly JsonWriter writer;
        private readonly Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget;

        public ObjectAsJsonWriter(JsonWriter writer, Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget)
        {
            this.writer = writer;
            this.writeWidget = writeWidget;
        }

        public IJsWriter Property(string name)
        {
            writer.WritePropertyName(name);
            return new JsAsJsonWriter(writer, writeWidget);
        }

        /// <summary>
        /// Hands out the underlying writer for direct Json.NET output. Exactly one value must
        /// follow, or Json.NET rejects the next token.
        /// </summary>
        public JsonWriter JsonProperty(string name)
        {
            writer.WritePropertyName(name);
            return writer;
        }
    }
}
