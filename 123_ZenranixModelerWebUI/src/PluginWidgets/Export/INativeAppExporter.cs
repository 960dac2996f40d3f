/*
 * Builds a native app, taking a Page as its entry point.
 */
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface INativeAppExporter
    {
        void Build(Page entryPoint);
    }
}
