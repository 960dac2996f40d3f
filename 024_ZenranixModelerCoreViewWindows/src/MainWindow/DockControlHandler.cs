/*
 * Eto handler that builds the WPF dock control for the view model assigned beforehand, initializes
 * it and makes it the panel's child; each Init call creates a fresh control.
 */
using System.Windows;
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility.Gui;
using Panel = Eto.Wpf.Forms.Controls.PanelHandler;
using IDockControlHandler = Zenranix.Modeler.Core.View.MainWindow.DockControl.IDockControlHandler;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    [PlatformHandler(typeof(IDockControlHandler))]
    public class DockControlHandler : Panel, IDockControlHandler
    {
        /// <summary>
        /// Must be set before Init, because the dock control subscribes to this view model's
        /// events.
        /// </summary>
        public IDockControlViewModel DockControlViewModel { get; set; }

        public void Init()
        {
            var dockControl = new DockControl(DockControlViewModel);
            dockControl.Init();
            Control.Child = dockControl;
        }
    }
}
