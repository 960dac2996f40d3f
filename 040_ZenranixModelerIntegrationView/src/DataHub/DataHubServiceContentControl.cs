/*
 * Builds the row that shows a Data Hub service: its icon, a title block with the name and
 * secondary info, and an info icon that opens a details popup. Each displayed value comes from a
 * data-context binding to DataHubServiceContentViewModel, which the constructor sets as
 * DataContext. The info icon instead calls the view model's ToggleInfoPopup directly through the
 * stored reference.
 */
using System;
using System.Linq.Expressions;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View.DataHub {
	public class DataHubServiceContentControl : StackLayout {
		readonly DataHubServiceContentViewModel viewModel;

		/// <summary>
		/// The view model is both stored for click handling and assigned as DataContext, which
		/// every binding built in BuildContent reads from.
		/// </summary>
		public DataHubServiceContentControl(DataHubServiceContentViewModel viewModel) {
			Style = NamedStyles.DataHubServiceContentControlStyle;
			this.viewModel = viewModel;
			DataContext = viewModel;
			BuildContent();
		}

		private void BuildContent() {
			// LargeServiceIcon is get-only on the view model, so the icon style chosen here stays
			// fixed for the life of the control. Only the title panel is expanded; the icon and
			// the info button keep their own size.
			Items.Add(new StackLayoutItem(CreateImageView(i => i.Image, (DataHubServiceContentViewModel vm) => vm.ServiceIcon,
				viewModel.LargeServiceIcon
					? NamedStyles.DoubleIconStyle
					: NamedStyles.DataHubServiceIconStyle
				), false) {
				VerticalAlignment = VerticalAlignment.Center
			});
			Items.Add(new StackLayoutItem(CreateTitlePanel(), true));
			Items.Add(new StackLayoutItem(new Panel { Content = CreateServiceInfoButton() }, false) {
				VerticalAlignment = VerticalAlignment.Center
			});
		}

		private static StackLayout CreateTitlePanel() {
			var titlePanel = new StackLayout();
			titlePanel.Items.Add(CreateLabel((DataHubServiceContentViewModel vm) => vm.Name,
				NamedStyles.DataHubServiceHeaderTitleStyle));
			titlePanel.Items.Add(CreateLabel((DataHubServiceContentViewModel vm) => vm.SecondaryInfo,
				NamedStyles.DataHubServiceHeaderInfoStyle));

			return titlePanel;
		}

		/// <summary>
		/// The same style name is applied to the ImageView and to the Panel that wraps it. The
		/// binding is one-way, so image changes on the view model update the control but nothing
		/// flows back.
		/// </summary>
		private static Panel CreateImageView(Expression<Func<ImageView, Eto.Drawing.Image>> controlProperty, Expression<Func<DataHubServiceContentViewModel, Eto.Drawing.Image>> sourceProperty, string style) {
			var imageView = new ImageView { Style = style };

			imageView.BindDataContext(controlProperty, sourceProperty, DualBindingMode.OneWay);
			return new Panel { Style = style, Content = imageView };
		}

		private ImageView CreateServiceInfoButton() {
			var button = new ImageView {
				Style = NamedStyles.DefaultIconStyle,
				Image = EtoIcons.InformationGray
			};
			// Visibility follows ServiceInfoButtonVisible, which is false when the view model came
			// from its short constructor.
			button.BindDataContext(p => p.Visible, (DataHubServiceContentViewModel vm) => vm.ServiceInfoButtonVisible);
			button.MouseUp += (sender, e) => {
				if (e.Buttons == MouseButtons.Primary) {
					viewModel.ToggleInfoPopup((ImageView)sender);
					e.Handled = true;
				}
			};
			// Primary presses are marked handled as well as primary releases, so neither half of a
			// primary click is passed on unhandled.
			button.MouseDown += (sender, e) => {
				if (e.Buttons == MouseButtons.Primary) {
					e.Handled = true;
				}
			};

			return button;
		}

		private static Label CreateLabel<T>(System.Linq.Expressions.Expression<Func<T, string>> propertyExpression, string style) {
			var label = new Label { Style = style };
			label.TextBinding.BindDataContext(propertyExpression);

			return label;
		}
	}
}
