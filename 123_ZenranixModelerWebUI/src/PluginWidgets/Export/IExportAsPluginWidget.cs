/*
 * Lets a widget export itself as one plugin widget; ExportCondition holds one of three
 * PluginWidgetCondition values: Never, WithContent or Always.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IExportAsPluginWidget : IWidget
    {
        PluginWidgetCondition ExportCondition { get; }
        PluginWidget CreatePluginWidget(IExportContext context, IWidgetContainer widgetContainer);
    }

    public enum PluginWidgetCondition
    {
        Never,
        WithContent,
        Always,
    }
}
