/*
 * A WPF tile that shows one App Store app: its name, its logo loaded from a URL, and a private
 * marker. It holds no selection state of its own. Clicking, entering and leaving the tile are
 * passed to the owning scroll container, which selects, highlights or un-highlights it. Clicking
 * the cart opens the app's App Store page by its AppId.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Interaction logic for AppLayout.xaml
	/// </summary>
	public partial class AppLayout : UserControl, IEquatable<AppLayout>
	{
		public AppLayout(ScrollContainer<AppLayout, AppStoreConnector.Proxies.MxAppOverview> layoutContainer, AppStoreConnector.Proxies.MxAppOverview appOverview)
		{
			InitializeComponent();
			this.layoutContainer = layoutContainer;
			this.MxAppOverview = appOverview;
			this.txtName.Text = appOverview.Name;
			this.appImage.Source = Utility.ImageConversions.FromUrl(appOverview.LogoUrl);
			// Collapsed rather than Hidden, so a public app's tile reserves no space for the
			// marker.
			this.privateIcon.Visibility = (appOverview.IsPrivate ? Visibility.Visible : Visibility.Collapsed);
		}

		public AppStoreConnector.Proxies.MxAppOverview MxAppOverview { get; }

		private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.layoutContainer.SelectChild(this);
		}

		private void AppLayout_OnMouseEnter(object sender, MouseEventArgs e)
		{
			this.layoutContainer.Highlight(this);
		}

		private void AppLayout_OnMouseLeave(object sender, MouseEventArgs e)
		{
			this.layoutContainer.UnHighlight();
		}

		private void Cart_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			Modeler.ModelerGui.Instance.MainForm.ShowAppStoreApp(MxAppOverview.AppId);
		}

		private readonly ScrollContainer<AppLayout, AppStoreConnector.Proxies.MxAppOverview> layoutContainer;

		public bool Equals(AppLayout other)
		{
			// Two tiles are equal when their AppIds match exactly, using a case-sensitive ordinal
			// comparison. Other fields of the overview are ignored.
			return other != null && string.CompareOrdinal(this.MxAppOverview.AppId, other.MxAppOverview.AppId) == 0;
		}
	}
}
