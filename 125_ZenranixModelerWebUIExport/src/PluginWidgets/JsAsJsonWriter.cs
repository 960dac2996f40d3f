/*
 * Adapts the IJsWriter value interface to a Newtonsoft JsonWriter so plugin-widget values come out
 * as plain JSON. The object and array writers it creates share the same JsonWriter and widget
 * callback. Each content callback runs between the opening and closing tokens, so it must finish
 * writing before it returns.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets
{
    internal class JsAsJsonWriter : IJsWriter
    {
        private readonly JsonWriter writer;
        private readonly Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget;

        public JsAsJsonWriter(JsonWriter writer, Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget)
        {
            this.writer = writer;
            this.writeWidget = writeWidget;
        }

        public void WriteNull()
        {
            writer.WriteNull();
        }

        public void WriteValue(string value)
        {
            writer.WriteValue(value);
        }

        public void WriteValue(long value)
        {
            writer.WriteValue(value);
        }

        public void WriteValue(bool value)
        {
            writer.WriteValue(value);
        }

        public void WriteObject(Action<IJsObjectWriter> contentWriter)
        {
            writer.WriteStartObject();
            contentWriter(new ObjectAsJsonWriter(writer, writeWidget));
            writer.WriteEndObject();
        }

        public void WriteArray(Action<IJsArrayWriter> contentWriter)
        {
            writer.WriteStartArray();
            contentWriter(new ArrayAsJsonWriter(writer, writeWidget));
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a typed object with "$type" first and the parameters after it, for example
        /// {"$type":"T","a":1}.
        /// </summary>
        public void WriteProperty(string type, Action<IJsObjectWriter> paramsWriter)
        {
            writer.WriteStartObject();
            JsonWriterUtil.WriteProperty(writer, "$type", type);
            paramsWriter(new ObjectAsJsonWriter(writer, writeWidget));
            writer.WriteEndObject();
        }

        /// <summary>
        /// Each widget becomes one object in a JSON array, filled by the injected callback. An
        /// empty sequence yields [].
        /// </summary>
        public void WriteWidgets(IEnumerable<PluginWidget> widgets, IExportContext context)
        {
            WriteArray(arr => widgets.ForEach(w => arr.Element().WriteObject(jsonWriter =>
            {
                writeWidget(w, context, jsonWriter);
            })));
        }

		/// <summary>
		/// Output is JSON only, so a request to embed raw script throws instead of writing
		/// anything.
		/// </summary>
		public void WriteRawJs(string rawJs)
		{
			throw new NotSupportedException();
		}
    }
}
