/*
 * Eto panel handler that builds the WPF dock control from its view model and installs it as the
 * panel's child.
 */
using System.Windows;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.MainWindow.DockControl;


namespace Zenranix.Modeler.Core.View.Windows
{
    public class DockControlHandler : PanelHandler, IDockControlHandler
    {
        public IDockControlViewModel DockControlViewModel { get; set; }

        public void Init()
        {
            // DockControlViewModel must be set before this call.
            var nativeWindow = new DockControl(DockControlViewModel);
            nativeWindow.Init();

            Control.Child = nativeWindow;
        }
    }
}
