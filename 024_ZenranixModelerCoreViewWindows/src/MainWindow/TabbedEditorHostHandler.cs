/*
 * Eto handler that shows the legacy Windows Forms tabbed editor inside the focus-tracking WPF
 * host: CreateControl builds and keeps the host, Init puts the editor into it, and RebuildContents
 * passes straight through to the editor.
 */
using System.Windows.Forms;
using Eto.Drawing;
using Eto.Wpf.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;
using ITabbedEditorHostHandler = Zenranix.Modeler.Core.View.TabbedEditors.TabbedEditorHost.ITabbedEditorHostHandler;
using ITabbedEditorHostCallback = Zenranix.Modeler.Core.View.TabbedEditors.TabbedEditorHost.ITabbedEditorHostCallback;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    [PlatformHandler(typeof(ITabbedEditorHostHandler))]
    public class TabbedEditorHostHandler :
        WpfFrameworkElement<FocusTrackingWindowsFormsHost, Core.View.TabbedEditors.TabbedEditorHost,
            ITabbedEditorHostCallback>, ITabbedEditorHostHandler
    {
        /// <summary>
        /// Kept from CreateControl so Init can reach it, which means CreateControl must run before
        /// Init.
        /// </summary>
        private FocusTrackingWindowsFormsHost windowsFormsHost;

        /// <summary>
        /// Only stored; the host's background is set from the theme in its own constructor.
        /// </summary>
        public override Color BackgroundColor { get; set; }

        public void Init()
        {
            // Throws InvalidCastException if the legacy editor is not a TabbedEditorControl.
            var legacyControl = (TabbedEditorControl) Callback.LegacyEditor;
            windowsFormsHost.Child = legacyControl;
        }

        public void RebuildContents()
        {
            Callback.LegacyEditor.RebuildContents();
        }

        protected override FocusTrackingWindowsFormsHost CreateControl()
        {
            windowsFormsHost = new FocusTrackingWindowsFormsHost();
            return windowsFormsHost;
        }
    }
}
