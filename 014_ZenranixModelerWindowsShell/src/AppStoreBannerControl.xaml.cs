/*
 * Hosts the app store banner: it retitles itself for the selected privacy type, and its links open
 * web pages, the help page or the app store through shared helpers.
 */
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for AppStoreBannerControl.xaml
    /// </summary>
    public partial class AppStoreBannerControl
    {
        public AppStoreBannerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called by the store control whenever the privacy type changes; a value other than the
        /// three checked here leaves the current title as it is.
        /// </summary>
        public void ApplyPrivacyType(PrivacyType privacyType)
        {
            if (privacyType == PrivacyType.All)
            {
                appStoreTitle.Text = "App Store";
            }
            else if (privacyType == PrivacyType.Public)
            {
                appStoreTitle.Text = "Zenranix Community App Store";
            }
            else if (privacyType == PrivacyType.Company)
            {
                appStoreTitle.Text = "Enterprise App Store";
            }

        }

        private void lnkBlog_Click(object sender, RoutedEventArgs e)
        {
            BrowserUtil.OpenUrlWithModelerQuery("http://www.vendor.example/blogs/");
        }

        private void lnkApps_Click(object sender, RoutedEventArgs e)
        {
            // Always opens the store with All, whatever privacy type the banner currently shows.
            WindowsModeler.Container.ShowAppStore(PrivacyType.All);
        }

        private void lnkDocumentation_Click(object sender, RoutedEventArgs e)
        {
            HelpUtil.OpenHelpPage("");
        }

        private void lnkForum_Click(object sender, RoutedEventArgs e)
        {
            BrowserUtil.OpenUrlWithModelerQuery("https://forum.vendor.example/");
        }
    }
}
