/*
 * Shows one store app as a tile with its name, publisher and logo. A mouse press asks the shared
 * modeler container either to download the example app at once or to open its store page, keyed by
 * the app's id.
 */
using System.Windows;
using System.Windows.Input;
using System.ServiceModel;

namespace Zenranix.Modeler.WindowsShell {
    /// <summary>
    /// Interaction logic for AppControl.xaml
    /// </summary>
    public partial class AppControl {
        /// <summary>
        /// When false, which is the default, a click opens the store page; when true, it downloads
        /// the app directly.
        /// </summary>
        public bool ImmediateDownload { get; set;}
        private readonly AppItem item;
        public AppControl(AppItem item) {
            this.item = item;
            InitializeComponent();
            this.txtName.Text = item.Name;
            this.txtPublisher.Text = "Published by " + item.Publisher;
            this.imgLogo.Source = ImageUrlUtil.FromUrl(item.LogoUrl);
        }
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.ImmediateDownload) {
                WindowsModeler.Container.DownloadExampleApp(item.AppId);
            }
            else {
                WindowsModeler.Container.ShowAppStoreApp(item.AppId);
            }
            // Marking the event handled keeps enclosing elements from also reacting to the same
            // press.
            e.Handled = true;
        }
    }
}
