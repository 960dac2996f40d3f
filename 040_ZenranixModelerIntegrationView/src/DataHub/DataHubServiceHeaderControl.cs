/*
 * Builds the header for a Data Hub service: a card with icon, name and secondary info, followed by
 * update, connection and info icons, plus context-menu entries. The support level, read once in
 * the constructor, picks the styles and the info icon image. Visibility and tooltips come from
 * data-context bindings to DataHubServiceViewModel. Primary clicks on the update and info icons
 * call into the view model, and CollectMenuItems adds catalog and connection-settings actions to a
 * context menu.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Integration.DataHub;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View.DataHub {
	internal class DataHubServiceHeaderControl : StackLayout, IContextMenuItemsProvider {
		private readonly DataHubServiceViewModel viewModel;

		public DataHubServiceHeaderControl(DataHubServiceViewModel viewModel) {
			this.viewModel = viewModel;
			// Any level other than Unsupported counts as supported. For unsupported services, the
			// update and connection icons get the transparent style and the card gets its
			// unsupported style.
			var supported = viewModel.ServiceSupport.SupportLevel != SupportLevel.Unsupported;
			this.Style = NamedStyles.DataHubServiceHeaderStyle;

			var connectonWarningIcon = new ImageView {Style = supported ? NamedStyles.DefaultIconStyle : NamedStyles.DefaultIconTransparentStyle, Image = EtoIcons.CheckmarkFill};
			var serviceUpdateIcon = new ImageView {Style = supported ? NamedStyles.DefaultIconStyle : NamedStyles.DefaultIconTransparentStyle, Image = EtoIcons.UpdateAvailableBlue};
			// Community services show the gray information image; every other level, supported or
			// not, shows the orange critical image.
			var serviceInfoIcon = new ImageView {Style = NamedStyles.DefaultIconStyle, Image = viewModel.ServiceSupport.SupportLevel == SupportLevel.Community ? EtoIcons.InformationGray : EtoIcons.CriticalOrange};

			Items.Add(new StackLayoutItem(GetServiceCard(supported), true));
			Items.Add(new StackLayoutItem(serviceUpdateIcon));
			Items.Add(new StackLayoutItem(connectonWarningIcon));
			Items.Add(new StackLayoutItem(new Panel {Content = serviceInfoIcon}));

			// The connection icon shows only when the service is used in the project, with
			// ConnectionInfo as its tooltip. The update icon shows only when an update is
			// available.
			connectonWarningIcon.BindDataContext(p => p.ToolTip, (DataHubServiceViewModel vm) => vm.ConnectionInfo);
			connectonWarningIcon.BindDataContext(p => p.Visible, (DataHubServiceViewModel vm) => vm.IsUsedInProject);
			serviceUpdateIcon.BindDataContext(p => p.Visible, (DataHubServiceViewModel vm) => vm.IsUpdateAvailable);

			DataContext = viewModel;
			serviceUpdateIcon.MouseUp += OnServiceUpdateClicked;
			serviceInfoIcon.MouseUp += OnDetailsIconClicked;
		}

		private static StackLayout GetServiceCard(bool supported) {
			var card = new StackLayout {Style = supported ? NamedStyles.DataHubServiceCardStyle : NamedStyles.DataHubServiceCardUnsupportedStyle};
			var icon = new ImageView {Style = NamedStyles.DataHubServiceIconStyle};
			var title = new Label {Style = NamedStyles.DataHubServiceHeaderTitleStyle};
			var subtitle = new Label {Style = NamedStyles.DataHubServiceHeaderInfoStyle};

			var labels = new StackLayout {Items = {title, subtitle}};
			card.Items.Add(icon);
			card.Items.Add(new StackLayoutItem(labels, true));

			icon.BindDataContext(i => i.Image, (DataHubServiceViewModel vm) => vm.Icon, DualBindingMode.OneWay);
			title.BindDataContext(l => l.Text, (DataHubServiceViewModel vm) => vm.Name);

			title.TextBinding.BindDataContext((DataHubServiceViewModel vm) => vm.Name);
			subtitle.TextBinding.BindDataContext((DataHubServiceViewModel vm) => vm.SecondaryInfo);

			return card;
		}

		private void OnServiceUpdateClicked(object sender, MouseEventArgs e) {
			// Non-primary buttons return without setting Handled, so other handlers still see
			// them.
			if (e.Buttons != MouseButtons.Primary) {
				return;
			}
			viewModel.UpdateConsumedService();
			e.Handled = true;
		}

		private void OnDetailsIconClicked(object sender, MouseEventArgs e) {
			if (e.Buttons != MouseButtons.Primary) {
				return;
			}
			viewModel.ToggleInfoPopup((ImageView)sender);
			e.Handled = true;
		}

		public void CollectMenuItems(IList<MenuItemModel> items) {
			// The catalog entry is always added, but it is disabled when there is no catalog URL.
			items.Add(new ActionMenuItemModel("View in Data Hub Catalog…", () => viewModel.OpenCatalog(), enabled: viewModel.ServiceCatalogUrl != null));

			if (viewModel.IsUsedInProject) {
				items.Add(new SeparatorMenuItemModel());
				// With exactly one consumed service the entry gets a plain label. Otherwise each
				// service gets its own entry labelled with module and service name, e.g. "Go to
				// connection settings (Sales.OrdersService)". With zero services nothing follows
				// the separator.
				if (viewModel.ConsumedODataServices.Count == 1) {
					items.Add(new ActionMenuItemModel("Go to connection settings", () => viewModel.OpenConnectionSettings(viewModel.ConsumedODataServices.First())));
				}
				else {
					foreach (var service in viewModel.ConsumedODataServices) {
						// Each iteration's lambda captures that iteration's service, so every
						// entry opens its own connection settings.
						items.Add(new ActionMenuItemModel("Go to connection settings (" + service.GetModule().Name + "." + service.Name + ")", () => viewModel.OpenConnectionSettings(service)));
					}
				}
			}
		}
	}
}
