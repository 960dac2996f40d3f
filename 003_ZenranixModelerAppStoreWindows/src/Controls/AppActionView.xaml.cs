/*
 * Shows one app action's name, documentation, parameter grid and return value. The constructor
 * blanks every field, so the view stays empty until UpdateFrom fills it.
 */
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    /// <summary>
    /// Interaction logic for AppActionView.xaml
    /// </summary>
    public partial class AppActionView
    {

        private MxAppAction mxAppAction;

        public AppActionView()
        {
            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            txtName.Text = string.Empty;
            txtDocumentation.Text = string.Empty;
            dgdParameters.ItemsSource = null;
            txtReturnValue.Text = string.Empty;
        }

        /// <summary>
        /// Each call replaces all four displayed values and keeps a reference to the given action.
        /// </summary>
        public void UpdateFrom(MxAppAction mxAppAction)
        {
            this.mxAppAction = mxAppAction;
            txtName.Text = mxAppAction.Name;
            txtDocumentation.Text = mxAppAction.Documentation;
            dgdParameters.ItemsSource = mxAppAction.Parameters;
            txtReturnValue.Text = mxAppAction.ReturnValue;
        }
    }
}
