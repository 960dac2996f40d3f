using System.Windows.Controls;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Represents a user interface of the application documentation.
    /// </summary>
    public partial class AppDocumentationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppDocumentationView"/> type.
        /// </summary>
        public AppDocumentationView()
        {
            InitializeComponent();

            // InitializeComponent must run first, because the named controls are only created
            // there and are null before it.
            Initialize();
        }

        /// <summary>
        /// Clears the user interface.
        /// </summary>
        private void Initialize()
        {
            this.txtDocumentation.Text = string.Empty;
            this.pnlPublishedActions.Children.Clear();
        }

        /// <summary>
        /// Updates the controls of this user control with the documentation.
        /// </summary>
        /// <param name="mxAppDocumentation">The documentation.</param>
        public void UpdateFrom(MxAppDocumentation mxAppDocumentation)
        {
            // The argument must not be null; a null documentation text only leaves the text block
            // empty.
            txtDocumentation.Text = mxAppDocumentation.Documentation;

            // Clears the actions of any earlier documentation so that calling this again replaces
            // the list instead of appending to it.
            this.pnlPublishedActions.Children.Clear();

            foreach (var publishedAction in mxAppDocumentation.PublishedActions)
            {
                var actionView = new AppActionView();
                actionView.UpdateFrom(publishedAction);
                this.pnlPublishedActions.Children.Add(actionView);
            }
        }
    }
}
