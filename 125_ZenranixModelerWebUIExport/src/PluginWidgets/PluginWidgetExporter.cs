/*
 * Writes one plugin widget as web JSON by wrapping the JsonWriter in the JSON adapter and calling
 * WriteWidgets. The result is an array holding one object with $widgetId, widget and props, and
 * each property writes itself into props.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets
{
    [Service]
    internal class PluginWidgetExporter : IPluginWidgetExporter
    {
        public void ExportToWeb(PluginWidget widget, JsonWriter writer, IWebExportContext context)
        {
            // The callback casts the context back to IWebExportContext. The cast holds because the
            // context given to WriteWidgets is this same web context.
            var jsWriter = new JsAsJsonWriter(writer, (PluginWidget w, IExportContext ctx, IJsObjectWriter jsonWriter) => WriteWidgetJson(w, jsonWriter, (IWebExportContext) ctx));
            jsWriter.WriteWidgets(new[] {widget}, context);
        }

        private static void WriteWidgetJson(PluginWidget widget, IJsObjectWriter writer, IWebExportContext context)
        {
            writer.Property("$widgetId").WriteValue(context.GetExportID(widget, null));
            writer.Property("widget").WriteValue(widget.PluginWidgetName);
            writer.Property("props").WriteObject(propsWriter =>
            {
                widget.Properties.ForEach(property => property.Write(propsWriter, context));
            });
        }
    }
}
