/*
 * A banner of links. The blog, forum and support links open web pages through the browser helper
 * with the modeler query added. The apps link opens the store, and the documentation link opens
 * the help page.
 */
using Zenranix.Modeler.Utility;
using System.Windows;

namespace Zenranix.Modeler.WindowsShell {
    /// <summary>
    /// Interaction logic for BannerControl.xaml
    /// </summary>
    public partial class BannerControl {
        public BannerControl() {
            InitializeComponent();
        }
        private void lnkBlog_Click(object sender, RoutedEventArgs e) {
            BrowserUtil.OpenUrlWithModelerQuery("http://www.vendor.example/blog/");
            // Each handler marks the click handled so it does not bubble on to enclosing elements.
            e.Handled = true;
        }
        private void lnkApps_Click(object sender, RoutedEventArgs e) {
            // PrivacyType.All is passed here rather than a narrower privacy value.
            WindowsModeler.Container.ShowAppStore(PrivacyType.All);
            e.Handled = true;
        }
        private void lnkDocumentation_Click(object sender, RoutedEventArgs e) {
            HelpUtil.OpenHelpPage("");
            e.Handled = true;
        }
        private void lnkForum_Click(object sender, RoutedEventArgs e) {
            BrowserUtil.OpenUrlWithModelerQuery("https://forum.vendor.example/");
            e.Handled = true;
        }
        private void lnkSupport_Click(object sender, RoutedEventArgs e) {
            BrowserUtil.OpenUrlWithModelerQuery("https://support.vendor.example/");
            e.Handled = true;
        }
    }
}
