/*
 * Writes one JavaScript value: null, a string, long or bool, nested objects and arrays through
 * callbacks that receive an IJsObjectWriter or IJsArrayWriter, plugin widgets with their export
 * context, or raw JavaScript text.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IJsWriter
    {
        void WriteNull();
        void WriteValue(string value);
        void WriteValue(long value);
        void WriteValue(bool value);

        void WriteObject(Action<IJsObjectWriter> contentWriter);
        void WriteArray(Action<IJsArrayWriter> contentWriter);
        void WriteProperty(string type, Action<IJsObjectWriter> paramsWriter);
        void WriteWidgets(IEnumerable<PluginWidget> widgets, IExportContext exportContext);

        void WriteRawJs(string rawJs);
    }
}
