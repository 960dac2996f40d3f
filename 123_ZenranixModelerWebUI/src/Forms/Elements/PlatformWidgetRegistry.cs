using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
    /// <summary>
    /// Makes the page editor's view of any widget: pluggable widgets get theirs from the plugin
    /// widget view registry, the platform's own widgets from the widget type registry.
    /// </summary>
    public static class PlatformWidgetRegistry
    {
        public static IWidgetView CreateView(Widget widget, IFormsContainerView containerView)
        {
            var pluginWidget = widget as PluginWidget;
            if (pluginWidget != null)
            {
                return PluginWidgetViewRegistry.CreatePluginWidgetView(pluginWidget, containerView);
            }

            return PluginBase<WidgetTypeRegistry>.Instance.CreateView(containerView, widget);
        }
    }
}
