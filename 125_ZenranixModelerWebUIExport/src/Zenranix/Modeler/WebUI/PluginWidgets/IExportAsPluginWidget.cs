/*
 * Contract for widgets that can build a plugin widget from an export context and their container.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    interface IExportAsPluginWidget
    {
        PluginWidget CreatePluginWidget(IExportContext context, IWidgetContainer widgetContainer);
    }
}
