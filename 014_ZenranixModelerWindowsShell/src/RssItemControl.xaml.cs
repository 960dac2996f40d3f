/*
 * Displays one feed entry with its title, body and relative publish date, and opens the entry's
 * link in a browser when clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class RssItemControl
	{
		private readonly RssItem item;

		public RssItemControl(RssItem item)
		{
			this.item = item;
			InitializeComponent();
			
			this.txtTitle.Text = item.Title;

			this.txtBody.Text = item.Description;
			this.txtDateTime.Text = item.PublishDate.ToRelativeString();
		}

		private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			BrowserUtil.OpenUrl(item.Link);
			// Marks the click handled so it does not bubble up to parent elements.
			e.Handled = true;
		}
	}
}
