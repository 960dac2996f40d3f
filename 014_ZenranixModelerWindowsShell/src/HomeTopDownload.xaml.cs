/*
 * Shows one ranked app as its rank, its name and a private marker, and opens that app by its id
 * through the GUI manager when the control is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for HomeTopDownload.xaml
    /// </summary>
    public partial class HomeTopDownload
    {
        private readonly AppStoreGuiManager guiManager;
        private readonly MxAppOverview app;

        public HomeTopDownload(AppStoreGuiManager guiManager, MxAppOverview app, int ranking)
        {
            InitializeComponent();
            this.guiManager = guiManager;
            this.app = app;
            // A ranking of 3 is shown as "3."; the icon below is visible only for private apps.
            txtRank.Text = ranking + ".";
            txtName.Text = app.Name;
            privateIcon.Visibility = app.IsPrivate ? Visibility.Visible : Visibility.Collapsed;
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            guiManager.OpenApp(app.AppId);
        }
    }
}
