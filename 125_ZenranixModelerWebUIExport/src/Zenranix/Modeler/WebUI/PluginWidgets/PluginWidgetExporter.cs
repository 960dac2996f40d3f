/*
 * Writes a widget either as a plugin widget or through its legacy writer. Plugin output needs two
 * things: the widget's stored subtree must be fully plugin-capable, and the plugin-widgets option
 * must be specified when the caller asks for that check.
 */
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Base;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    static class PluginWidgetExporter
    {
         public static void Export<T>(this T widget, IFormWriter formWriter, IExportContext context, bool checkFeatureFlag) where T : Widget, IExportAsPluginWidget
        {
            // True only when every stored widget, ignoring VerticalFlow instances, implements
            // IExportAsPluginWidget; an empty sequence also yields true.
            var excludeFromExportIfIncompatible = widget.GetAllStorageObjects<Widget>()
                .Where(w => w is Forms.Widgets.VerticalFlows.VerticalFlow == false)  // Discard subtrees that are legacy.
                .All(w => w is IExportAsPluginWidget);

            var enablePluginWidget = DIContainer.ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<EnablePluginWidgetsOption>();

            // With checkFeatureFlag false the option is ignored; with it true, the option must
            // also be specified.
            if (excludeFromExportIfIncompatible && ((checkFeatureFlag && enablePluginWidget) || (!checkFeatureFlag)))
            {
                widget.CreatePluginWidget(context, widget.Container).WriteWidget(formWriter, context);
            }
            else
            {
                widget.WriteLegacyWidget(formWriter, context);
            }
        }
    }
}
