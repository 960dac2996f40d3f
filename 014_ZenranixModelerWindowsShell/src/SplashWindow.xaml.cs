using System;
using System.Windows;
using System.ComponentModel;

namespace Zenranix.Modeler.WindowsShell {
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window {
        public SplashWindow(string version) {
            InitializeComponent();
            txtVersion.Text = "Version " + version;
            // The end year comes from the local clock each time the window is built.
            txtCopyright.Text = string.Format("Copyright © 2005-{0} Zenranix bv", DateTime.Now.Year);
        }
        private void SplashWindow_Closing(object sender, CancelEventArgs e) {
            // Any close request is cancelled while the flag is false, so only ForceClose can shut
            // the splash.
            e.Cancel = !forceClose;
        }
        private bool forceClose;
        public void ForceClose() {
            // The flag must be set before Close, or the Closing handler would cancel this close
            // too.
            this.forceClose = true;
            this.Close();
        }
    }
}
