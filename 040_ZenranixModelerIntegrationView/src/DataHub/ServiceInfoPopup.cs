/*
 * Builds the popup content from the service view model, which must be its DataContext: a header
 * with the icon, the bold name and the secondary info, then the text rows and the catalog link.
 * Rows with no value are left out. All texts are copied once, when the content is built; only the
 * icon is bound.
 */
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Popups.Toggle;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// Popup with the details of a Data Hub service, opened from the service's info icon. Rows
	/// without a value (no description, contact, tags, support message or catalog page) are left
	/// out.
	/// </summary>
	public class ServiceInfoPopup : TogglePopup
	{
		/// <summary>
		/// The cast throws when the DataContext is set but is not a ServiceInfoPopupViewModel.
		/// </summary>
		private ServiceInfoPopupViewModel ViewModel => (ServiceInfoPopupViewModel)DataContext;

		protected override Control GetContent()
		{
			var viewModel = ViewModel;
			var layout = new StackLayout
			{
				Orientation = Orientation.Vertical,
				Spacing = 6,
				Padding = new Padding(12),
				Width = viewModel.Width
			};

			var header = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 8, VerticalContentAlignment = VerticalAlignment.Center };
			var icon = new ImageView();
			icon.BindDataContext(i => i.Image, (ServiceInfoPopupViewModel vm) => vm.Icon, DualBindingMode.OneWay);
			header.Items.Add(icon);
			header.Items.Add(new StackLayoutItem(new StackLayout
			{
				Items =
				{
					new Label { Text = viewModel.Name, Font = SystemFonts.Bold() },
					new Label { Text = viewModel.SecondaryInfo }
				}
			}, true));
			layout.Items.Add(header);

			AddText(layout, viewModel.Description);
			if (!string.IsNullOrEmpty(viewModel.Contact))
				AddText(layout, "Contact: " + viewModel.Contact);
			// Tags is enumerated with Any, so it must not be null.
			if (viewModel.Tags.Any())
				AddText(layout, "Tags: " + string.Join(", ", viewModel.Tags));
			AddText(layout, viewModel.SupportMessage);

			if (viewModel.ServiceCatalogUrl != null)
			{
				var catalogLink = new LinkButton { Text = "View in Data Hub Catalog" };
				// Opens the catalog page by its absolute URI with the platform's default handler.
				catalogLink.Click += (sender, args) => Application.Instance.Open(viewModel.ServiceCatalogUrl.AbsoluteUri);
				layout.Items.Add(catalogLink);
			}

			return layout;
		}

		private static void AddText(StackLayout layout, string text)
		{
			if (!string.IsNullOrEmpty(text))
				layout.Items.Add(new Label { Text = text, Wrap = WrapMode.Word });
		}
	}
}
