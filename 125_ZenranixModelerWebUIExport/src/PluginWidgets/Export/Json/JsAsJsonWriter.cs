/*
 * Implements IJsWriter on a Newtonsoft JsonWriter, so code written against IJsWriter can emit JSON
 * instead of JavaScript source. Objects and arrays are opened and closed around the callback,
 * which gets the matching JSON object or array writer.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Json
{
    internal class JsAsJsonWriter : IJsWriter
    {
        private readonly JsonWriter writer;

        public JsAsJsonWriter(JsonWriter writer)
        {
            this.writer = writer;
        }

        public void WriteNull()
        {
            this.writer.WriteNull();
        }

        public void WriteValue(string value)
        {
            this.writer.WriteValue(value);
        }

        public void WriteValue(int value)
        {
            this.writer.WriteValue(value);
        }

        public void WriteValue(bool value)
        {
            this.writer.WriteValue(value);
        }

        public void WriteJson(Action<IJsObjectWriter> contentWriter)
        {
            this.writer.WriteStartObject();
            contentWriter(new ObjectAsJsonWriter(this.writer));
            this.writer.WriteEndObject();
        }

        public void WriteArray(Action<IJsArrayWriter> contentWriter)
        {
            this.writer.WriteStartArray();
            contentWriter(new ArrayAsJsonWriter(this.writer));
            this.writer.WriteEndArray();
        }

        public void WriteNew(string type, Action<IJsObjectWriter> paramsWriter)
        {
            // A constructor call has no JSON form, so it becomes an object whose $type entry names
            // the type, followed by the parameters as sibling properties. For example, new Foo({
            // x: 1 }) maps to {"$type":"Foo","x":1}.
            this.writer.WriteStartObject();
            this.writer.WriteProperty("$type", type);
            paramsWriter(new ObjectAsJsonWriter(this.writer));
            this.writer.WriteEndObject();
        }
    }
}
