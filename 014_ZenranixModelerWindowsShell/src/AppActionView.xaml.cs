/*
 * Shows one MxAppAction in a form: the constructor blanks the name, documentation, parameter grid
 * and return value, and UpdateFrom fills them from the given action and keeps it in a field.
 */
using System.Windows.Controls;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for AppActionView
    /// </summary>
    public partial class AppActionView : UserControl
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
            // Null rather than an empty list leaves the grid with no rows until UpdateFrom binds
            // the action's Parameters.
            dgdParameters.ItemsSource = null;
            txtReturnValue.Text = string.Empty;
        }

        public void UpdateFrom(MxAppAction mxAppAction)
        {
            this.mxAppAction = mxAppAction;

            this.txtName.Text = mxAppAction.Name;
            this.txtDocumentation.Text = mxAppAction.Documentation;
            this.dgdParameters.ItemsSource = mxAppAction.Parameters;
            this.txtReturnValue.Text = mxAppAction.ReturnValue;
        }
    }
}
