/*
 * Lays out a horizontal service card: the service icon, the name over the secondary info, and the
 * model's clickable icons at the right end. The texts and the service icon are bound to the
 * DataContext, which the Model setter sets. The setter also follows the model's clickable icon
 * collection, and any change there rebuilds all the icons.
 */
using System.Collections.Specialized;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// A service's card: its icon, name and version (with environment), followed by the model's
	/// clickable icons (in use, update available, service info). The card follows the Model it is
	/// given; a click on an icon is passed to that icon's view model with the clicked image.
	/// </summary>
	public class DataHubServiceSummary : StackLayout
	{
		private const int SMALL_ICON_SIZE = 16;
		private const int LARGE_ICON_SIZE = 32;

		private readonly StackLayout iconsLayout;
		private DataHubServiceSummaryViewModel model;

		public DataHubServiceSummary()
		{
			Orientation = Orientation.Horizontal;
			VerticalContentAlignment = VerticalAlignment.Center;
			Spacing = 6;

			var serviceIcon = new ImageView();
			var title = new Label();
			var subtitle = new Label();
			iconsLayout = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 4, VerticalContentAlignment = VerticalAlignment.Center };

			serviceIcon.BindDataContext(i => i.Image, (DataHubServiceSummaryViewModel vm) => vm.ServiceIcon, DualBindingMode.OneWay);
			title.TextBinding.BindDataContext((DataHubServiceSummaryViewModel vm) => vm.Name);
			subtitle.TextBinding.BindDataContext((DataHubServiceSummaryViewModel vm) => vm.SecondaryInfo);

			Items.Add(serviceIcon);
			// The expanding middle item takes the spare width and pushes the clickable icons to
			// the right end.
			Items.Add(new StackLayoutItem(new StackLayout { Items = { title, subtitle } }, true));
			Items.Add(iconsLayout);

			// Icon size and Enabled are read only when the data context changes; they are not
			// bound, so later changes on the same view model are not shown.
			DataContextChanged += (sender, args) =>
			{
				if (DataContext is DataHubServiceSummaryViewModel viewModel)
				{
					// A large icon is 32 by 32 and a small one is 16 by 16.
					var iconSize = viewModel.LargeServiceIcon ? LARGE_ICON_SIZE : SMALL_ICON_SIZE;
					serviceIcon.Size = new Size(iconSize, iconSize);
					Enabled = viewModel.Enabled;
				}
			};
		}

		public DataHubServiceSummary(DataHubServiceSummaryViewModel model, string style) : this()
		{
			Style = style;
			Model = model;
		}

		public DataHubServiceSummaryViewModel Model
		{
			get => model;
			set
			{
				// Unsubscribes from the old collection first, so the previous model no longer
				// rebuilds this card.
				if (model != null)
					model.ClickableIconViewModels.CollectionChanged -= OnClickableIconsChanged;
				model = value;
				if (model != null)
					model.ClickableIconViewModels.CollectionChanged += OnClickableIconsChanged;
				// Setting DataContext also runs the handler above, which applies the size and the
				// enabled state.
				DataContext = model;
				UpdateClickableIcons();
			}
		}

		private void OnClickableIconsChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdateClickableIcons();

		private void UpdateClickableIcons()
		{
			// Each change clears and recreates every icon rather than patching the list; a null
			// model leaves the area empty.
			iconsLayout.Items.Clear();
			if (model == null)
				return;

			foreach (var iconViewModel in model.ClickableIconViewModels)
			{
				// The image is set once, while Visible and ToolTip are bound to the icon's own
				// view model through its data context.
				var icon = new ImageView { Image = iconViewModel.Icon };
				icon.BindDataContext(i => i.Visible, (ClickableIconViewModel vm) => vm.Visible, DualBindingMode.OneWay);
				icon.BindDataContext(i => i.ToolTip, (ClickableIconViewModel vm) => vm.ToolTip, DualBindingMode.OneWay);
				icon.DataContext = iconViewModel;
				icon.MouseUp += (sender, args) =>
				{
					// Only a primary-button release on a clickable icon is handled; anything else
					// is left to other handlers.
					if (args.Buttons != MouseButtons.Primary || !iconViewModel.IsClickable)
						return;
					// Passes the clicked image view so the view model can position a popup, for
					// example, against it.
					iconViewModel.Click(icon);
					args.Handled = true;
				};
				iconsLayout.Items.Add(icon);
			}
		}
	}
}
