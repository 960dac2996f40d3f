/*
 * Exports one plugin widget to the web by writing into a Newtonsoft JsonWriter.
 */
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IPluginWidgetExporter
    {
        void ExportToWeb(PluginWidget widget, JsonWriter writer, IWebExportContext context);
    }
}
