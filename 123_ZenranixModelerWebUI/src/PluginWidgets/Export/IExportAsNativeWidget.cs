/*
 * Lets a widget export itself as zero or more plugin widgets, built from an export context and its
 * widget container.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IExportAsNativeWidget : IWidget
    {
        IEnumerable<PluginWidget> CreateNativeWidget(IExportContext context, IWidgetContainer container);
    }
}
