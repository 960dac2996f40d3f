/*
 * Exported to MEF as a GUI plugin whose Init starts the CEF runtime with pack loading disabled and
 * logging turned off.
 */
using System.ComponentModel.Composition;
using CefSharp;
using Zenranix.Modeler.Plugins;

namespace Zenranix.Modeler.Html.Gui
{
    [Export(typeof(IGuiPlugin))]
    class HtmlGuiPlugin : IGuiPlugin
    {
        public void Init(ModelerGui modelerGui)
        {
            Settings settings = new Settings { PackLoadingDisabled = true, LogSeverity = LogSeverity.Disable };
            CefSharp.CEF.Initialize(settings);
        }
    }
}
