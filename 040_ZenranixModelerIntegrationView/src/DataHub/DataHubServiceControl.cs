/*
 * Builds one collapsible section of the data hub for a single service, with a summary header and a
 * body holding the service's entity tree and a "Show all" row. The expander's DataContext is the
 * service view model. Child controls inherit that DataContext, so the Show all row's bindings
 * resolve against the same view model. Drag starts in the tree are forwarded to the shared
 * drag-drop handler.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Theming;
using SysImage = System.Drawing.Image;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	// This is an accordion like control that contains:
	// * Header: a summary of the service
	// * Content: a DataHubServiceTree for browsing the service's TreeViewModel
	public class DataHubServiceControl : FlatExpander
	{
		public DataHubServiceControl(IDataHubServiceViewModel serviceViewModel, IDataHubDragDropHandler dragDropHandler)
		{
			Style = "DataHubServiceControlStyle";

			var entityTree = new DataHubServiceTree(serviceViewModel.TreeViewModel);

			// The tree raises drag starts, but the handler decides what is dragged, so every
			// service section reports to the same handler.
			entityTree.BeginDragDrop += dragDropHandler.OnDragEntity;

			Content = new StackLayout
			{
				Style = "DataHubServiceControlContentStyle",
				Items =
				{
					new StackLayoutItem(entityTree, true),
					CreateShowAllButton(serviceViewModel)
				}
			};

			Header = new DataHubServiceSummary(serviceViewModel.ServiceSummaryViewModel, "DataHubServiceHeaderStyle");

			// Set after Content and Header exist, so the bindings inside the Show all row resolve
			// against this view model through DataContext inheritance.
			DataContext = serviceViewModel;
			// Unlike the one-way bindings in CreateShowAllButton, no mode is passed here, so Eto's
			// default binding mode applies to Expanded.
			this.BindDataContext(c => c.Expanded, (IDataHubServiceViewModel vm) => vm.Expanded);
		}

		// Creates the 'Show all' button
		private static StackLayout CreateShowAllButton(IDataHubServiceViewModel serviceViewModel)
		{
			var showEntity = new ImageView { Style = "DefaultIconSizeStyle", Image = EtoIcons.ShowMore };
			// Padding between the icon and the label
			var padding = new Panel { Size = new Size(5, Styling.DATA_HUB_SERVICE_TREE_ITEM_HEIGHT) };
			var warningImage = new ImageView { Style = "DefaultIconSizeStyle", Image = EtoIcons.Warning };

			// The warning icon appears only after a failed Show all, and its tooltip carries the
			// error text.
			warningImage.BindDataContext(c => c.Visible, (IDataHubServiceViewModel vm) => vm.ShowAllFailed, DualBindingMode.OneWay);
			warningImage.BindDataContext(c => c.ToolTip, (IDataHubServiceViewModel vm) => vm.ShowAllErrorMessage, DualBindingMode.OneWay);

			var showEntityLabel = new Label { Style = "DataHubServiceShowAllLabelStyle" };

			showEntityLabel.BindDataContext(c => c.Text, (IDataHubServiceViewModel vm) => vm.ShowAllLabelText, DualBindingMode.OneWay);

			var showEntityButton = new StackLayout(showEntity, padding, showEntityLabel, warningImage)
			{
				Style = "DataHubServiceShowAllStyle"
			};

			// The whole row is hidden when the view model reports nothing more to show.
			showEntityButton.BindDataContext(c => c.Visible, (IDataHubServiceViewModel vm) => vm.ShowAllIsVisible, DualBindingMode.OneWay);
			// Fires on any mouse-up over the row, whatever the button, and awaits the view model's
			// loading.
			showEntityButton.MouseUp += async (s, e) => await serviceViewModel.ShowAllEntitiesAsync();

			return showEntityButton;
		}
	}
}
