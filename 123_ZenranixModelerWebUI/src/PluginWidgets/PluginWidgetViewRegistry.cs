/*
 * Picks the designer view for a plugin widget by its name. The core text widget, matched by exact
 * string, gets a DynamicTextPluginWidgetView, and every other plugin widget gets the generic
 * PluginWidgetView.
 */
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.CoreWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    internal static class PluginWidgetViewRegistry
    {
        public static IWidgetView CreatePluginWidgetView(PluginWidget widget, IFormsContainerView view)
        {
            var pluginWidgetName = widget.PluginWidgetName;
            if (pluginWidgetName == "com.zenranix.widget.core.Text") {
                return new DynamicTextPluginWidgetView(view, widget);
            };

            return new PluginWidgetView(view, widget);
        }
    }
}
