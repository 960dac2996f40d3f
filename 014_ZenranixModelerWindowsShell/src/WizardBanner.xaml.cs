/*
 * A user control for the wizard banner whose code does nothing beyond loading the layout defined
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility.Gui;
using AppStoreServiceMx6Port = Zenranix.Modeler.WindowsShell.AppStoreService;

namespace Zenranix.Modeler.WindowsShell {
    /// <summary>
    /// Interaction logic for WizardBanner.xaml
    /// </summary>
    public partial class WizardBanner : UserControl {
        public WizardBanner() {
            InitializeComponent();
        }
    }
}
