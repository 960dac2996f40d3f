/*
 * Adapts a Windows Forms WebBrowser to IWebBrowser, forwarding the control, the document HTML and
 * navigation to a single inner instance.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
	public class WebBrowserWrapper : IWebBrowser
	{
		readonly WebBrowser inner = new WebBrowser();

		public Control Control
		{
			get { return inner; }
		}

		public string DocumentText
		{
			get { return inner.DocumentText; }
			set { inner.DocumentText = value; }
		}

		public void Navigate(string urlString)
		{
			inner.Navigate(urlString);
		}
	}
}
