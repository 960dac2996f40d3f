/*
 * Asks the user for an information request about an app, prefilling the subject with the app name
 * and focusing the message box.
 */
using System.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class RequestInfoPopup : Window
	{
		public string Subject { get; private set; }

		public string Message { get; private set; }

		public RequestInfoPopup(MxApp app)
		{
			InitializeComponent();
			this.txtSubject.Text = "Request for information on " + app.Name;
			txtMessage.Focus();
		}

		/// <summary>
		/// Subject and Message stay null unless OK is pressed.
		/// </summary>
		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			Subject = txtSubject.Text;
			Message = txtMessage.Text;
			DialogResult = true;
			Close();
		}

	}
}
