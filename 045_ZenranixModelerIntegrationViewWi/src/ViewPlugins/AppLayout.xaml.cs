/*
 * A clickable tile showing one marketplace app's name, logo and a private marker. It forwards
 * mouse clicks and hover to its owning scroll container, which handles selection and highlighting.
 * Clicking the cart element opens the app's store entry by id. Equality compares app ids, and the
 * container uses it to find the previously selected tile again after a refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Utility;
using ImageConversions = Zenranix.Modeler.WindowsShell.ImageUrlUtil;

namespace Zenranix.Modeler.Integration.View.Windows.ViewPlugins {
	/// <summary>
	/// Interaction logic for AppLayout.xaml
	/// </summary>
	public partial class AppLayout : IEquatable<AppLayout> {
		/// <summary>
		/// The container that owns this tile and receives its select and highlight calls.
		/// </summary>
		private readonly ScrollContainer<AppLayout, MxAppOverview> layoutContainer;

		public AppLayout(ScrollContainer<AppLayout, MxAppOverview> layoutContainer, MxAppOverview appOverview) {
			InitializeComponent();
			this.layoutContainer = layoutContainer;

			MxAppOverview = appOverview;
			txtName.Text = appOverview.Name;

			appImage.Source = ImageConversions.FromUrl(appOverview.LogoUrl);
			// Collapsed rather than hidden, so public apps reserve no space for the icon.
			privateIcon.Visibility = appOverview.IsPrivate ? Visibility.Visible : Visibility.Collapsed;
		}

		public MxAppOverview MxAppOverview { get; }

		private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			layoutContainer.SelectChild(this);
		}

		private void AppLayout_OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
			layoutContainer.Highlight(this);
		}

		private void AppLayout_OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
			// Leaving repaints every tile light gray except the selected one, which stays dark
			// blue.
			layoutContainer.UnHighlight();
		}

		private void Cart_OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			Zenranix.Modeler.Projects.ProjectExplorers.AppstorePropertiesForm.ShowAppStoreApp(MxAppOverview.AppId);
		}
		
		/// <summary>
		/// Compares only app ids, ordinally; a null other gives false.
		/// </summary>
		public bool Equals(AppLayout other) {
			return other != null && string.CompareOrdinal(MxAppOverview.AppId, other.MxAppOverview.AppId) == 0;
		}
	}
}
