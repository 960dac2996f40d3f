/*
 * Element writer for arrays in the JSON adapter. Each Element call returns a value writer on the
 * same JsonWriter, so values land in call order inside the array the caller opened, and the widget
 * callback is passed along.
 */
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using System;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets
{
    internal class ArrayAsJsonWriter : IJsArrayWriter
    {
        private readonly JsonWriter writer;
        private readonly Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget;

        public ArrayAsJsonWriter(JsonWriter writer, Action<PluginWidget, IExportContext, IJsObjectWriter> writeWidget)
        {
            this.writer = writer;
            this.writeWidget = writeWidget;
        }

        public IJsWriter Element()
        {
            return new JsAsJsonWriter(writer, writeWidget);
        }
    }
}
