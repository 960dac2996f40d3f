/*
 * Exports a plugin widget tree as JSON through the IJsWriter abstraction, recursing into child
 * widgets. Each widget becomes an object with widget, widgetId, props and children. Props holds
 * the name, the minified class, a React-style style map, an optional tabIndex and whatever each
 * widget property writes.
 */
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Json;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using static Zenranix.Modeler.Utility.EnumerableUtil;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export
{
    [Service]
    internal class PluginWidgetExporter : IPluginWidgetExporter
    {
        public void ExportToWeb(PluginWidget widget, JsonWriter writer, IExportContext context)
        {
            WriteWidgetJson(widget, new JsAsJsonWriter(writer), context);
        }

        private static void WriteWidgetJson(PluginWidget widget, IJsWriter writer, IExportContext context)
        {
            writer.WriteJson(widgetWriter =>
            {
                widgetWriter.Property("widget").WriteValue(widget.PluginWidgetName);
                widgetWriter.Property("widgetId").WriteValue(context.GetExportID(widget));
                widgetWriter.Property("props").WriteJson(propsWriter =>
                {
                    propsWriter.Property("name").WriteValue(widget.Name);
                    propsWriter.Property("class").WriteValue(StringUtil.Minify(widget.GetExportClass(context)));

                    // Inline CSS is converted to React style key-value pairs, and each pair is
                    // written as a property of the style object.
                    propsWriter.Property("style").WriteJson(styleProp =>
                    {
                        StyleUtil.ConvertInlineCssToReactStyle(widget.Style)
                            .ForEach(x => styleProp.Property(x.Key).WriteValue(x.Value));
                    });

                    // A tab index of 0 is left out even when one is set.
                    if (widget.HasTabIndex && widget.TabIndex != 0)
                    {
                        propsWriter.Property("tabIndex").WriteValue(widget.TabIndex);
                    }

                    // Each property writes its own entries into props, so the keys beyond the
                    // fixed ones depend on the widget's properties.
                    widget.Properties
                        .ForEach(property => property.Write(propsWriter, context));
                });
                widgetWriter.Property("children").WriteArray(childrenWriter =>
                {
                    // Children go through this same method, so the nesting of the JSON follows the
                    // widget tree.
                    widget.Widgets
                        .ForEach(w => WriteWidgetJson(w, childrenWriter.Element(), context));
                });
            });
        }
    }
}
