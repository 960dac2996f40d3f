using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Representing a control showing a single cloud app.
    /// </summary>
    public partial class CloudAppControl
    {
        /// <summary>
        /// The app shown in the control.
        /// </summary>
        private readonly IAppInfo app;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudAppControl" /> class.
        /// </summary>
        /// <param name="app">The app to show on the control.</param>
        public CloudAppControl(IAppInfo app)
        {
            this.app = app;

            InitializeComponent();

            this.txtAppName.Text = app.AppName;
            this.txtLicenseeName.Text = app.LicenseeName;

            //Set the logo of the app if it is available
            var sprintrProject = WindowsModeler.Container.SprintrConnector.Projects.FirstOrDefault(s => s.ProjectID == app.ID);
            if (sprintrProject != null && !string.IsNullOrEmpty(sprintrProject.Base64Image))
            {
                this.imgLogo.Source = SprintrProjectUtil.GetImageSource(sprintrProject);
            }
        }

        /// <summary>
        /// Handles the OnMouseDown event of the userControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string appUrl = string.Format("{0}link/app/{1}", WindowsModeler.Container.CloudConnector.BaseUri, this.app.ID);
            BrowserUtil.OpenUrl(appUrl);
            // Marks the click as handled so that parent elements do not also react to it.
            e.Handled = true;
        }
    }
}
